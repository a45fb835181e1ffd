/*
 * When the level is active, starts the given taunt on the object's SA. Unknown objects and objects
 * without SA are skipped.
 */
using System.Collections;

public class comTaunt : COM
{

	public static Spawner SPAWNER;
	
	public comTaunt()
	{
	}
	
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		if (SPAWNER == null) {
			SPAWNER = Spawner.getInstance();
		}
		if (!SPAWNER.LevelActive()) {
			return;
		}
		
		int WOID = (int)D[0];
		int TauntID = (int)D[1];
		
		woInfo W = Spawner.getWO(WOID);
		if (W != null && W.SA != null) {
			W.SA.SetTaunt(TauntID);
        }
    }
}
