using System.Collections;

public class comChat : COM
{
	public comChat()
	{
	}
	
	/// <summary>
	/// Each entry holds two ints and three strings, added to the chat in the order received.
	/// </summary>
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		int size = D.Count;
		ChatCtrl chat = GUIGameController.getInstance().getChat();
		for (int i = 0; i < size; i++) {
			ArrayList sD = (ArrayList)D[i];
			int s3 = (int)sD[0];
			int s2 = (int)sD[1];
			string s1 = (string)sD[2];
			string s0 = (string)sD[3];
			string s4 = (string)sD[4];
			chat.Add(s3, s2, s1, s0, s4);
		}
	}
}
