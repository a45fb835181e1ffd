/*
 * Sends a quick info type, its value and the position list in D[2] to the GUI.
 */
using System.Collections;

public class comQuickInfo : COM
{
	
	public comQuickInfo()
	{
	}
	
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		string Type = (string)D[0];
		string Val = (string)D[1];
		ArrayList PosX = (ArrayList)D[2];
		
		GUIGameController.getInstance().AddQuickInfo(Type, Val, PosX);
	}
}
