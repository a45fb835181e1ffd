/*
 * When the level is active, plays a named sound on a known object after a delay given in
 * milliseconds, e.g. 250 becomes 0.25 seconds. Unknown objects and empty names play nothing.
 */
using System.Collections;

public class comPlaySound : COM
{

	protected static Spawner SPAWNER;

	public comPlaySound()
	{
	}

	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		if (SPAWNER == null) {
			SPAWNER = Spawner.getInstance();
		}
		if (!SPAWNER.LevelActive()) {
			UnityEngine.Debug.Log ("comPlaySound SPAWNER.LevelActive()");
			return;
		}

		int WOID = (int)D[0];
		int TimeToIn = (int)D[1];
		string sound = (string)D[2];
		float inSekundy = TimeToIn / 1000f;
		woInfo P = Spawner.getWO(WOID);
		if (P == null) {
			return;
		}
		if (sound != string.Empty) {
			SoundsManager.getInstance().Play(sound, P, inSekundy);
		}


	}
}
