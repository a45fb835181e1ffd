/*
 * Edits a team member's status through a three-item popup. The numeric status given on open
 * selects the initial entry, and the chosen entry's index is sent back as a status number.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class winGoldTeamEditUser : WIN
{	
	private string uid;
	private string nick;
	private string status;
	
	private string nStatusName = string.Empty;
	
	private List<string> L;
	
	public override void Open( ArrayList Da )
	{
		uid = (string)Da[2];
		nick = (string)Da[3];
		status = (string)Da[4];
		
		UIPopupList P = transform.Find("Status").GetComponent<UIPopupList>();
		L = new List<string>();		
		L.Add(TranslateIT("SojuszStatus1"));
		L.Add(TranslateIT("SojuszStatus2"));
		L.Add(TranslateIT("SojuszStatus3"));		

		P.items = L;
		// Status text from "1" to "3" maps to list indexes 0 to 2, so "2" selects the
		// SojuszStatus2 entry. Any value outside that range makes L[vNum] throw.
		int vNum = System.Convert.ToInt32(status)-1;
		P.value = L[vNum];
		
		transform.Find("Nick").GetComponent<UILabel>().text = nick;
	}
	
	public void onStatusChange()
	{
		// Keeps the popup's current value so that SendTeamEditUser can look up its index.
		nStatusName = UIPopupList.current.value;		
	}
	
	public void SendTeamEditUser()
	{
		UIPopupList P = transform.Find("Status").GetComponent<UIPopupList>();		
		int statusid = P.items.IndexOf(nStatusName);
		int userid = System.Convert.ToInt32(uid);
		// The index is turned back into a status number. Index 0 gives 1, matching the mapping
		// used in Open.
		int st = statusid + 1;
		
		GUIWindowsCtrl.getInstance().OnClickWinGoldTeam("EditUser", new ArrayList(){userid, st});
		
		CloseNow();
	}
}
