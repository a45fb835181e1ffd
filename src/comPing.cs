/*
 * Hands the ping payload back to the connection's sgePing.
 */
using System.Collections;

public class comPing : COM
{
	
	public comPing()
	{
	}
	
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		nc.sgePing(D);
	}
}
