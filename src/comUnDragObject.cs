/*
 * When a Spawner exists and its level is active, passes parent id D[0], item name D[1] and a fixed
 * 0.4 to unsetInHand.
 */
using System.Collections;

public class comUnDragObject : COM
{
	public override void Execute(NetworkConnection nc, ArrayList D)
	{
		Spawner instance = Spawner.getInstance();
		if (instance == null)
		{
			return;
		}
		if (!instance.LevelActive())
		{
			return;
		}
		int ParentWID = (int)D[0];
		string ItemName = (string)D[1];
		float t = 0.4f;
		instance.unsetInHand(ParentWID, ItemName, t);
	}
}
