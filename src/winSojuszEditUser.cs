/*
 * Shows one member's nick and a popup of three translated status names, with the member's current
 * status selected. It records the chosen name whenever the popup changes. On send, it passes the
 * member id and the chosen name's one-based position in the list back as an edit request.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class winSojuszEditUser : WIN {
	string uid;
	string nick;
	string status;
	List<string> L;
	private string nStatusName = string.Empty;
	
	public override void Open(ArrayList Da) {
        uid = (string)Da[2];
        nick = (string)Da[3];
        status = (string)Da[4];
		
        UIPopupList Status = transform.Find("Status").GetComponent<UIPopupList>();
		
		L = new List<string>();
		L.Add(TranslateIT("SojuszStatus1"));
		L.Add(TranslateIT("SojuszStatus2"));
		L.Add(TranslateIT("SojuszStatus3"));
		Status.items = L;
		
		// Status is one-based, so "2" selects L[1], the second translated name.
		int i = Convert.ToInt32(status) - 1;
		Status.value = L[i];
		
		transform.Find("Nick").GetComponent<UILabel>().text = nick;
	}
	
    public void onStatusChange() {
        nStatusName = UIPopupList.current.value;
    }
	
	public void SendSojuszEditUser() 
	{
        UIPopupList Status = transform.Find("Status").GetComponent<UIPopupList>();
	    int index = Status.items.IndexOf(nStatusName);
		
		int sUid = Convert.ToInt32(uid);
		int sStatus = index + 1;
		
		GUIWindowsCtrl.getInstance().OnClickWinSojusz("EditUser", new ArrayList(){ sUid, sStatus });
		
	}
}
