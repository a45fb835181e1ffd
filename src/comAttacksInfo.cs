/*
 * Accepts the attacks info message and does nothing with its payload.
 */
using System.Collections;

public class comAttacksInfo : COM
{
	
	public comAttacksInfo()
	{
	}
	
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		
		
	}
	
}
