using System.Collections;

public class comPassive : COM
{
	
	public comPassive()
	{
	}
	
	/// <summary>
	/// D[0] is the object. Each later entry has five IDs passed to the passive display.
	/// </summary>
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		
		int WOID = (int)D[0];
		int size = D.Count;
		GUIGameController GGC = GUIGameController.getInstance();
		for (int i = 1; i < size; i++)
		{
			ArrayList iD = (ArrayList)D[i];
			int MapoMinaID = (int)iD[0];
			int PlayerID = (int)iD[1];
			int sojID = (int)iD[2];
			int klubID = (int)iD[3];
			int KlubTeamID = (int)iD[4];
			
			GGC.SetPassive(WOID, MapoMinaID, PlayerID, sojID, klubID, KlubTeamID);
		}
	}
}
