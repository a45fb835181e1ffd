/*
 * Loads the fixed minimap markers while the level is active. Each item passes its ID, position,
 * type, SojID, sprite and label to the minimap. Unlike the moving markers, no item is filtered
 * out, including the local player's own.
 */
using System.Collections;
using UnityEngine;

public class comMiniMapStatic : COM
{
    public comMiniMapStatic()
    {
    }

    public override void Execute(NetworkConnection nc, ArrayList D)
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

        UnityEngine.Debug.Log("MiniMapStatic Items: " + size);
        for (int i = 0; i < size; i++) {
            ArrayList iD = (ArrayList)D[i];
            int WOID = (int)iD[0];
            int WOType = (int)iD[1];
            int WOsSoj = (int)iD[2];
            int spriteID = (int)iD[3];
            string label = (string)iD[4];

            // The position sits at index 5, after the sprite and the label.
            Vector3 pos2D = (Vector3)iD[5];

            MiniMap.MapItemUpdate(WOID, pos2D, WOType, WOsSoj, spriteID, label);
        }
    }
}
