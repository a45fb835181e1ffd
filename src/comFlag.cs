/*
 * Reads a team and a flag point count from the message but acts on neither.
 */
using System.Collections;

public class comFlag : COM
{
	
	public comFlag()
	{
	}
	
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		
		int Team = (int)D[0];
		int FlagPKT = (int)D[1];
	}
}
