/*
 * Hands the payload to the GUI's WorldInfo, then logs.
 */
using System.Collections;
using UnityEngine;

public class comWorldInfo : COM
{
	public override void Execute(NetworkConnection nc, ArrayList D)
	{
		GUIGameController instance = GUIGameController.getInstance();
		instance.WorldInfo(D);
		Debug.Log("comWorldInfo");
	}
}
