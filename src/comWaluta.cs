/*
 * Passes three currency values to the GUI; D[0] may be any value Convert.ToInt64 accepts, and gold
 * is 0 without a third value.
 */
using System.Collections;

public class comWaluta : COM
{
	public override void Execute(NetworkConnection nc, ArrayList D)
	{
		long kasa = System.Convert.ToInt64(D[0]);
		int tokeny = (int)D[1];
		int gold = 0;
		if (D.Count >= 3)
		{
			gold = (int)D[2];
		}
		if (null != GUIGameController.getInstance())
		{
			GUIGameController.getInstance().SetWaluta(kasa, tokeny, gold);
		}
	}
}
