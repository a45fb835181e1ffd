/*
 * Passes a ready value and a key to the GUI's 1v1 status, but only when the GUI exists.
 */
using System.Collections;

public class comF1v1Status : COM
{
	
	public comF1v1Status()
	{
	}
	
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		
		int Ready = (int)D[0];
		int Key = (int)D[1];
		
		
		if (GUIGameController.getInstance() != null)
		{
			GUIGameController.getInstance().SetF1v1Status(Ready, Key);
		}
	}
}
