/*
 * Handles an incoming network command that plays a named animation on a world object. D holds the
 * object's WID at index 0 and the animation name at index 1. The command is dropped when there is
 * no spawner, no active level, or no object for the WID, and it does nothing when the object's SA
 * is null.
 */
using System.Collections;
using UnityEngine;

public class comAnimation : COM
{

    public comAnimation()
        : base() {          
    }

    public override void Execute(NetworkConnection nc, ArrayList D)
    {
		Spawner SPAWNER = Spawner.getInstance();
		if (SPAWNER==null) {
            Debug.Log("comAnimation SPAWNER==null");
            return;
        }

        if (!SPAWNER.LevelActive()) {
            Debug.Log("comAnimation SPAWNER.LevelActive()");
            return;
        }

        int WID = (int)D[0];
        string AnimacjaName = (string)D[1];

        woInfo woi = Spawner.getWO(WID);
        if (woi == null) return;
       
        if (woi.SA != null)
        {
            woi.SA.playAnimation(AnimacjaName);
        }
    }
}
