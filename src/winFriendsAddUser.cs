/*
 * Shows a message from the opening data and sends the nickname typed into the Nick field to the
 * friends controller as an AddUser request.
 */
using UnityEngine;
using System.Collections;

public class winFriendsAddUser : WIN
{
	public override void Open( ArrayList Da )
	{
		ArrayList L = (ArrayList)Da[2];		
		string msg = (string)L[0];
		
		transform.Find("MSG").GetComponent<UILabel>().text = msg;
	}
	public void SendFriendsAddUser()
	{
		string nick = transform.Find("Nick").GetComponentInChildren<UILabel>().text;
		GUIWindowsCtrl.getInstance().OnClickWinFriends("AddUser", new ArrayList(){nick});
	}
}
