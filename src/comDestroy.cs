/*
 * Reads two object IDs from the message but acts on neither.
 */
using System.Collections;

public class comDestroy : COM
{
	
	public comDestroy()
	{
	}
	
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		
		int WOID1 = (int)D[0];
		int WOID2 = (int)D[1];
		
		
	}
}
