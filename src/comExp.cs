using System.Collections;

public class comExp : COM
{
	
	public comExp()
	{
	}
	
	/// <summary>
	/// Level, experience, the experience the level needs, the rank and its change are passed on
	/// unchanged, but only when the GUI exists.
	/// </summary>
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		
		int level = (int)D[0];
		int exp = (int)D[1];
		int expMax = (int)D[2];
		int rank = (int)D[3];
		int rankChange = (int)D[4];
		
		if (GUIGameController.getInstance() != null)
		{
			GUIGameController.getInstance().SetEXP(level, exp, expMax, rank, rankChange);
		}
	}
	
}
