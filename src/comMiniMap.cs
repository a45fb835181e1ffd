/*
 * Updates the moving minimap markers while a level is active. The local player's own object is
 * skipped, and each marker is sent with sprite 0 and no label.
 */
using System.Collections;
using UnityEngine;

public class comMiniMap : COM
{
	public comMiniMap()
	{
	}
	
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		Spawner SPAWNER = Spawner.getInstance();
		if (SPAWNER == null) {
			return;
		}
		if (!SPAWNER.LevelActive()) {
			return;
		}

		MiniMapCtrl MiniMap = MiniMapCtrl.getInstance();
		int size = D.Count;

		int myWID = Me.WID;
		int MySoj = Me.SojID;
		for (int i = 0; i < size; i++)
		{
			ArrayList iD = (ArrayList)D[i];
			int WOID = (int)iD[0];
			int WOType = (int)iD[1];
			int WOsSoj = (int)iD[2];

			if (myWID == WOID) {
				continue;
			}
			// Type 2 objects appear only when they share the local player's SojID; SojID 0 never
			// appears.
			if (WOType == 2) {
				if (WOsSoj == 0) {
					continue;
				}
				if (MySoj != WOsSoj) {
					continue;
				}
			}
			Vector3 pos2D = (Vector3)iD[3];

			MiniMap.MapItemUpdate(WOID, pos2D, WOType, 0, 0, string.Empty);
		} 
	}
}
