/*
 * When the level is active, puts a named object in a player's hand and plays an optional animation
 * and sound on that player. The delay arrives in milliseconds and is turned into seconds, e.g.
 * 1500 becomes 1.5; the sound uses this delay and the animation uses none.
 */
using System.Collections;

public class comDragObject : COM
{

	protected static Spawner SPAWNER;

	public comDragObject()
	{
	}

	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		if (SPAWNER == null) {
			SPAWNER = Spawner.getInstance();
		}
		if (!SPAWNER.LevelActive()) {
			UnityEngine.Debug.Log("comDragObject SPAWNER.LevelActive()");
			return;
		}

		int WID = (int)D[0];
		int WOID = (int)D[1];
		string ObjectName = (string)D[2];
		int TimeToIn = (int)D[3];
		string animation = (string)D[4];
		string sound = (string)D[5];
		float inSekundy = TimeToIn / 1000f;

		// An empty string means skip that step; setInHand also runs when the player is not known
		// to the spawner.
		if (ObjectName != string.Empty) {
			SPAWNER.setInHand(WID, WOID, ObjectName, inSekundy);
		}
		woInfo Player = Spawner.getWO(WID);
		if (Player == null) {
			return;
		}
		if (animation != string.Empty && Player.SA != null) {
			Player.SA.playAnimation(animation, 0f);
		}
		if (sound != string.Empty) {
			SoundsManager.getInstance().Play(sound, Player, inSekundy);
		}
	}
}
