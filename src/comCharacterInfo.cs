/*
 * Accepts the character info message and ignores its payload entirely.
 */
using System.Collections;

public class comCharacterInfo : COM
{
	
	public comCharacterInfo()
	{
	}
	
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		
		
	}
}
