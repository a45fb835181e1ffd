using UnityEngine;

/// <summary>
/// One colour of the avatar editor: a sprite showing the chosen colour, with colour swatches
/// (buttons whose sprite holds the colour) under it. Pressing a swatch chooses its colour and
/// calls onColorChange with the picker's ID, the colour and its six-digit hex string.
/// </summary>
public class uiColorPicker : MonoBehaviour
{
	public string ID;
	public System.Action<string, Color, string> onColorChange;

	/// <summary>
	/// Shows a colour given as hex, e.g. "ff8000"; only the shown colour changes, nothing is called
	/// back.
	/// </summary>
	public void SetColor(string hex)
	{
		GetComponent<UIWidget>().color = AvatarColorCtrl.HexToColor(hex);
	}

	/// <summary>
	/// Swatch button callback: the swatch pressed is NGUI's hovered object.
	/// </summary>
	public void BT_COLOR()
	{
		Color col = UICamera.hoveredObject.GetComponent<UIWidget>().color;
		string hex = AvatarColorCtrl.ColorToHex(col);
		SetColor(hex);
		if (onColorChange != null)
			onColorChange(ID, col, hex);
	}
}
