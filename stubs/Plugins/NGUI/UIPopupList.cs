// Stand-in for UIPopupList (NGUI): a drop-down list holding its items and selected value.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	/// <summary>
	/// The popup list whose onChange is running.
	/// </summary>
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	string mSelectedItem;

	public string value
	{
		get { return mSelectedItem; }
		set { Set(value, true); }
	}

	/// <summary>
	/// Selects the value; a change calls onChange when notify is true.
	/// </summary>
	public void Set(string value, bool notify)
	{
		if (value == mSelectedItem)
		{
			return;
		}
		mSelectedItem = value;
		if (!notify)
		{
			return;
		}
		UIPopupList previous = current;
		current = this;
		try
		{
			EventDelegate.Execute(onChange);
		}
		finally
		{
			current = previous;
		}
	}
}
