/*
 * Base for handlers of received commands; intT2floatT turns milliseconds into seconds.
 */
using System.Collections;

public class COM : Base
{
	public virtual void Execute(NetworkConnection nc, ArrayList D)
	{
		Say("Execute :(");
	}

	public float intT2floatT(int ti)
	{
		return ti / 1000f;
	}
}
