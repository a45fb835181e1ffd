/*
 * Accepts the Sklep message and does nothing with its payload.
 */
using System.Collections;

public class comSklep : COM
{
	
	public comSklep()
	{
	}
	
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		
	}
}
