/*
 * Turns game log events into lines: join, exit and kill lines go to the GUI game log, while flag
 * events are only written through Say. The side ID is read for the join, exit and flag events but
 * is not used in any line.
 */
using System.Collections;

public class comGameLog : COM
{
	
	public comGameLog()
	{
	}
	
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		
		string Type = (string)D[0];
		if (Type == "Enter") {
			string val = (string)D[1];
			int sid = (int)D[2];
			GUIGameController.getInstance().AddGameLog(val + " join");
		} else 
		if (Type == "Exit") {
			string val = (string)D[1];
			int sid = (int)D[2];
			GUIGameController.getInstance().AddGameLog(val + " exit");
		} else 
		if (Type == "Kill") {
			string valKiler = (string)D[1];
			string valKiled = (string)D[2];
			// An empty victim name is shown as "Bot". The colour tags make the killer green and
			// the victim red, e.g. "[00ff00]A[-] kill [ff0000]Bot[-]".
			if (valKiled == string.Empty) {
				valKiled = "Bot";
			}
			string text = "[00ff00]" + valKiler + "[-] kill [ff0000]" + valKiled + "[-]";
			GUIGameController.getInstance().AddGameLog(text);

		} else 
		if (Type == "PktFlag") {
			string PName = (string)D[1];
			int sid = (int)D[2];
			Say("GameLog: PktFlag " + PName + ", sid:" + sid);
		} else 
		if (Type == "DragFlag") {
			string PName = (string)D[1];
			int sid = (int)D[2];
			Say("GameLog: DragFlag " + PName + ", sid:" + sid);
		} else 
		if (Type == "DropFlag") {
			string PName = (string)D[1];
			int sid = (int)D[2];
			Say("GameLog: DropFlag " + PName + ", sid:" + sid);
		}
	}
	
	/// <summary>
	/// Maps a side ID to a colour name; any side not listed gets white, the same as T_POLICJA.
	/// </summary>
	public string getTeamColor(int sid)
	{
		switch (sid)
		{
		case (int)T_SID.T_POLICJA: 
				return "white";
		case (int)T_SID.T_SOJ1: 
				return "cyan";
		case (int)T_SID.T_SOJ2: 
				return "red";
		default: 
				return "white";
		}
	}
}
