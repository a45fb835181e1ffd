// Stand-in for EventDelegate (NGUI): a callback kept in a widget's event list.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback mCallback;

	EventDelegate(Callback callback)
	{
		mCallback = callback;
	}

	/// <summary>
	/// Adds the callback to the list unless the list already holds it.
	/// </summary>
	public static void Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null || callback == null)
		{
			return;
		}
		foreach (EventDelegate del in list)
		{
			if (del.mCallback == callback)
			{
				return;
			}
		}
		list.Add(new EventDelegate(callback));
	}

	/// <summary>
	/// Calls every callback of the list, in order (what a widget does when its event fires).
	/// </summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
		{
			return;
		}
		foreach (EventDelegate del in list.ToArray())
		{
			del.mCallback();
		}
	}
}
