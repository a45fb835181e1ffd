// Stand-in for UIButton (NGUI): the click event list and the enabled flag.
using System.Collections.Generic;

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	bool mEnabled = true;

	/// <summary>
	/// Disabling also shows the disabled state; enabling shows the normal one.
	/// </summary>
	public bool isEnabled
	{
		get { return mEnabled; }
		set
		{
			mEnabled = value;
			SetState(value ? State.Normal : State.Disabled, true);
		}
	}
}
