/*
 * Applies a new hp value to a known object's UI, and also to the GUI's SetHP when the id equals
 * Me.WID.
 */
using System.Collections;

public class comZdrowie : COM
{
	public override void Execute(NetworkConnection nc, ArrayList D)
	{
		int WID = (int)D[0];
		int hp = (int)D[1];
		woInfo wO = Spawner.getWO(WID);
		if (wO == null)
		{
			return;
		}
		if ((bool)wO.UI)
		{
			wO.UI.UpdateZdrowie(hp);
		}
		if (Me.WID == WID)
		{
			GUIGameController.getInstance().SetHP(hp);
		}
	}
}
