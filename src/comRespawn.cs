/*
 * When the level is active and the object exists, passes its ID to the spawner's TimeToDie.
 */
using System.Collections;

public class comRespawn : COM
{

	public static Spawner SPAWNER;
	
	
	public comRespawn()
	{
	}
	
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		int iD = (int)D[0];
		
		if (SPAWNER == null) {
			SPAWNER = Spawner.getInstance();
		}
		if (!SPAWNER.LevelActive()) {
			return;
		}
		if (Spawner.existWO(iD)) {
			SPAWNER.TimeToDie(iD);
		}
		
	}
}
