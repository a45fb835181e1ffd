/*
 * Removes an object, but only when the world ID in the message matches the connected world. The
 * removal goes to LC's OnDrag when LC is set, otherwise to removeCtrl with the reason, otherwise
 * to the spawner's TimeToDie.
 */
using System.Collections;

public class comRemoveWO : COM
{

	public static Spawner SPAWNER;

	public comRemoveWO()
	{

	}

	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		string WorldID = (string)D[0];

		int WODIE = (int)D[1];
		int removeReason = 0;
		// The reason is optional and defaults to 0 when the message has only two entries.
		if (D.Count >= 3) {
			removeReason = (int)D[2];
		}

		if (SPAWNER == null) {
			SPAWNER = Spawner.getInstance();
		}
		if (UltraConnection.getInstance().WorldID != WorldID) {
			return;
		}
		woInfo WO = Spawner.getWO(WODIE);

		if (WO == null) {
			return;
		}

		if (WO.LC != null) {
			WO.LC.OnDrag();
		} else if (WO.removeCtrl != null) {
			WO.removeCtrl.Remove(removeReason);
		}
		else {
			SPAWNER.TimeToDie(WODIE);
		}
	}
}
