using System.Collections;

public class comPassive : COM
{
	
	public comPassive()
	{
	}
	
	/// <summary>
	/// D[0] is the object. Each later entry has a slot and four times passed to the passive display.
	/// </summary>
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		
		int WOID = (int)D[0];
		int size = D.Count;
		GUIGameController GGC = GUIGameController.getInstance();
		for (int i = 1; i < size; i++)
		{
			ArrayList iD = (ArrayList)D[i];
			int slot = (int)iD[0];
			int passiveTime = (int)iD[1];
			int passiveTimeMax = (int)iD[2];
			int respawnTime = (int)iD[3];
			int respawnTimeMax = (int)iD[4];
			
			GGC.SetPassive(WOID, slot, passiveTime, passiveTimeMax, respawnTime, respawnTimeMax);
		}
	}
}
