/*
 * Adds every entry of D to the game chat in order. Each entry holds a type, user ID, time, nick
 * and message.
 */
using System.Collections;

public class comChat : COM
{
	public comChat()
	{
	}
	
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		int size = D.Count;
		ChatCtrl chat = GUIGameController.getInstance().getChat();
		for (int i = 0; i < size; i++) {
			ArrayList sD = (ArrayList)D[i];
			int type = (int)sD[0];
			int uid = (int)sD[1];
			string time = (string)sD[2];
			string nick = (string)sD[3];
			string msg = (string)sD[4];
			chat.Add(type, uid, time, nick, msg);
		}
	}
}
