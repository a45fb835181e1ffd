/*
 * Accepts the items message and leaves its payload unread.
 */
using System.Collections;

public class comItems : COM
{

	public comItems()
	{
	}

	public override void  Execute(NetworkConnection nc, ArrayList D)
	{

	}
}
