/*
 * Keeps the user id and nickname given on open, then sends a DelUser request with the id as an
 * integer and closes the window.
 */
using UnityEngine;
using System.Collections;

public class winGoldTeamDelUser : WIN
{	
	private string uid;
	private string nick;
	
	public override void Open( ArrayList Da )
	{
		uid = (string)Da[2];
		nick = (string)Da[3];
		
		transform.Find("Nick").GetComponent<UILabel>().text = nick;
	}
	
	public void SendTeamDelUser()
	{
		// Convert.ToInt32 throws a FormatException if the uid text is not numeric.
		int userid = System.Convert.ToInt32(uid);
		
		GUIWindowsCtrl.getInstance().OnClickWinGoldTeam("DelUser", new ArrayList(){userid});
		
		CloseNow();
	}
}
