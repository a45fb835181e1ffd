/*
 * Stores the user id and nickname passed in on open, and sends a DelUser request to the friends
 * controller with the id converted to an integer.
 */
using UnityEngine;
using System.Collections;

public class winFriendsDelUser : WIN
{	
	private string uid;
	private string nick;
	
	public override void Open( ArrayList Da )
	{
		uid = (string)Da[2];
		nick = (string)Da[3];
		
		transform.Find("Nick").GetComponent<UILabel>().text = nick;
	}
	
	public void SendFriendsDelUser()
	{
		// Convert.ToInt32 throws a FormatException if the stored uid text is not a whole number.
		int userid = System.Convert.ToInt32(uid);
		
		GUIWindowsCtrl.getInstance().OnClickWinFriends("DelUser", new ArrayList(){userid});
	}
}
