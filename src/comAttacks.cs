/*
 * Sends each entry of D, a pair of ints, to the GUI's ActiveAttack.
 */
using System.Collections;

public class comAttacks : COM
{
	
	public comAttacks()
	{
	}
	
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		for (int i = 0; i < D.Count; i++) {
			ArrayList sD = (ArrayList)D[i];
			GUIGameController.getInstance().ActiveAttack((int)sD[0], (int)sD[1]);
		}
	}
}
