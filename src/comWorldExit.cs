/*
 * Clears UseReconnect, then disconnects, resets the GUI and stops the ambient sounds.
 */
using System.Collections;
using UnityEngine;

public class comWorldExit : COM
{
	public override void Execute(NetworkConnection nc, ArrayList D)
	{
		nc.UseReconnect = false;
		nc.Disconnect();
		Debug.Log("WORLD EXIT");
		GUIGameController instance = GUIGameController.getInstance();
		instance.InitCzyszczenie();
		EnvSounds.getInstance().Stop();
	}
}
