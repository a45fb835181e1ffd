// Stand-in for UIInput (NGUI): a text field holding its value and whether it has the focus.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	/// <summary>
	/// The input that has the focus, or null.
	/// </summary>
	internal static UIInput selection;

	string mValue = "";

	public string value
	{
		get { return mValue; }
		set { mValue = value ?? ""; }
	}

	/// <summary>
	/// The hint the field shows while its value is empty.
	/// </summary>
	public string defaultText { get; set; }

	public bool isSelected
	{
		get { return selection == this; }
		set
		{
			if (value)
			{
				selection = this;
			}
			else if (selection == this)
			{
				selection = null;
			}
		}
	}

	// A hidden input loses the focus.
	void OnDisable()
	{
		isSelected = false;
	}
}
