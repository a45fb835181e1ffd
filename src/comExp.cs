using System.Collections;

public class comExp : COM
{
	
	public comExp()
	{
	}
	
	/// <summary>
	/// Experience, level and three thresholds are passed on unchanged, but only when the GUI
	/// exists.
	/// </summary>
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		
		int iExp = (int)D[0];
		int iUrOb = (int)D[1];
		int fMinExpPrev = (int)D[2];
		int fMaxExpPrev = (int)D[3];
		int fMaxExpNext = (int)D[4];
		
		if (GUIGameController.getInstance() != null)
		{
			GUIGameController.getInstance().SetEXP(iExp, iUrOb, fMinExpPrev, fMaxExpPrev, fMaxExpNext);
		}
	}
	
}
