/*
 * Shows a message from the opening data, sends the nickname typed into the Nick field to the gold
 * team controller as AddUser, and then closes at once.
 */
using UnityEngine;
using System.Collections;

public class winGoldTeamAddUser : WIN
{
	public override void Open( ArrayList Da )
	{
		ArrayList L = (ArrayList)Da[2];		
		string msg = (string)L[0];
		
		transform.Find("MSG").GetComponent<UILabel>().text = msg;
	}
	public void SendTeamAddUser()
	{
		string nick = transform.Find("Nick").GetComponentInChildren<UILabel>().text;
		GUIWindowsCtrl.getInstance().OnClickWinGoldTeam("AddUser", new ArrayList(){nick});
		
		CloseNow();
	}
}
