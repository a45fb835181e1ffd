/*
 * Writes a marker line through Say and does not read the payload.
 */
using System.Collections;

public class comCharacter : COM
{
	
	public comCharacter()
	{
	}
	
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		Say("======== Character ==========");
	}
}
