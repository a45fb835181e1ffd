// Stand-in for UIToggle (NGUI): a checkbox holding its value, with its change event.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	/// <summary>
	/// The toggle whose onChange is running.
	/// </summary>
	public static UIToggle current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mValue;

	public bool value
	{
		get { return mValue; }
		set
		{
			if (value == mValue)
			{
				return;
			}
			mValue = value;
			UIToggle previous = current;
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
}
