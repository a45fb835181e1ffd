/*
 * Logs the type and the success flag of the message through Say.
 */
using System.Collections;

public class comSklepBuy : COM
{
	
	public comSklepBuy()
	{
	}
	
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		string Type = (string)D[0];
		bool sukces = (bool)D[1];
		Say("SklepBuy: " + Type + " " + sukces);
	}
}
