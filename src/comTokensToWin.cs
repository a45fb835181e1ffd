/*
 * Reads the first payload value as an int and uses nothing else.
 */
using System.Collections;

public class comTokensToWin : COM
{
	public override void Execute(NetworkConnection nc, ArrayList D)
	{
		int actN = (int)D[0];
	}
}
