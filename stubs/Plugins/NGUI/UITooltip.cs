// Stand-in for UITooltip (NGUI): the tooltip's text, shown or hidden.
using UnityEngine;

public class UITooltip : MonoBehaviour
{
	/// <summary>
	/// The text shown, or null when the tooltip is hidden.
	/// </summary>
	public static string text;

	public static void Show(string tooltipText)
	{
		ShowText(tooltipText);
	}

	/// <summary>
	/// An empty or null text hides the tooltip.
	/// </summary>
	public static void ShowText(string tooltipText)
	{
		text = string.IsNullOrEmpty(tooltipText) ? null : tooltipText;
	}

	public static void Hide()
	{
		text = null;
	}
}
