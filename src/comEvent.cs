/*
 * Sends a server event, named in D[0], to the GUI, the window control or the connection. The
 * entries that follow depend on the event, and event names not listed here do nothing.
 */
using System.Collections;

public class comEvent : COM
{
	
	public comEvent()
	{
	}
	
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		GUIWindowsCtrl GWC = GUIWindowsCtrl.getInstance();
		GUIGameController GGC = GUIGameController.getInstance();
		UltraConnection UC = UltraConnection.getInstance();
		
		string EventType = (string)D[0];
		if (EventType == "YouGotNewMail") {
			GUIGameController.getInstance().ButtonBlink("BT_MailBox", true);
		} else 
		if (EventType == "DailyChallenge")
		{
			// The progress value and its maximum are passed on only when the GUI exists.
			int val = (int)D[1];
			int max = (int)D[2];
			if (GUIGameController.getInstance() != null)
			{
				GUIGameController.getInstance().SetDailyChallenge(val, max);
			}	
		}
		else if (EventType == "WorldQuestPKT"){
			string QuestKey = (string)D[1];
			int postep = (int)D[2];
			int maxPostep = (int)D[3];
			UnityEngine.Debug.Log("WQ :" + QuestKey + ", " + postep + "/" + maxPostep);
			GGC.UpdateWorldQuest(QuestKey, postep, maxPostep);
		}
		else if (EventType == "WorldEnter"){
			string WorldID = (string)D[1];
			string Host = (string)D[2];
			int Port = (int)D[3];
			UnityEngine.Debug.Log("WorldEnter :" + WorldID + ", " + Host + ":" + Port);
			// All windows are closed before connecting to the new world's server.
			GWC.CloseAllWindows();
			UC.ConnectW(Host, Port, WorldID);
		}
		else if (EventType == "OpenWin"){
			string WinName = (string)D[1];

			// The window is first closed under its "win" prefixed name and then opened under the
			// plain name.
			GWC.CloseWindow("win" + WinName);
			GWC.OpenWindow(WinName);
		} 
		else if (EventType == "ButtonBlink"){
			string ButtonName = (string)D[1];
			// D[2] decides whether the named button starts or stops blinking.
			bool Blink = (bool)D[2];

			GGC.ButtonBlink(ButtonName, Blink);
		}
		
	}
}
