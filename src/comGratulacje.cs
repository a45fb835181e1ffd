/*
 * Hands the congratulation text in D[0] straight to the GUI.
 */
using System.Collections;

public class comGratulacje : COM
{
	
	public comGratulacje()
	{
	}
	
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		
		string Value = (string)D[0];
		
		GUIGameController.getInstance().SetGratulacje(Value);
	}
}
