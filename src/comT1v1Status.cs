/*
 * Passes a ready value and a key to the GUI's T1v1 status, but only when the GUI exists.
 */
using System.Collections;

public class comT1v1Status : COM
{
	
	public comT1v1Status()
	{
	}
	
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		
		int Ready = (int)D[0];
		int Key = (int)D[1];
		
		
		if (GUIGameController.getInstance() != null)
		{
			GUIGameController.getInstance().SetT1v1Status(Ready, Key);
		}
	}
}
