/*
 * Sets up a newly entered world from seven values: friendly fire, the optional name and minimap,
 * the police display and the ambient sound. It finally marks the Spawner's level active, which
 * other handlers check before they act.
 */
using System.Collections;
using UnityEngine;

public class comWorldInit : COM
{
	public override void Execute(NetworkConnection nc, ArrayList D)
	{
		comMove.ResetFrame();
		string name = (string)D[0];
		int width = (int)D[1];
		int height = (int)D[2];
		bool friendlyFire = (bool)D[3];
		bool showNameAndMap = (bool)D[4];
		string ambientSoundName = (string)D[5];
		bool activatePolice = (bool)D[6];
		Debug.Log("wlazles na " + name + " (" + width + ":" + height + ")");
		GUIGameController instance = GUIGameController.getInstance();
		if (null != instance)
		{
			Me.FriendlyFire = friendlyFire;
			if (showNameAndMap)
			{
				instance.SetWorldName(name);
				instance.initMiniMap(width, height);
			}
			instance.initTopPolice(activatePolice);
		}
		// An empty sound name starts no ambient sound.
		if (ambientSoundName != string.Empty)
		{
			EnvSounds.getInstance().Play(ambientSoundName);
		}
		Spawner spawner = Spawner.getInstance();
		spawner.LevelActive(true);
		Debug.Log("SPAWNER.LevelActive(true)");
	}
}
