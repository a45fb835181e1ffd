/*
 * Confirms removal of one alliance member: Open stores the id and nick given as strings, and send
 * parses the id and passes it to the alliance handler as DelUser.
 */
using UnityEngine;
using System;
using System.Collections;

public class winSojuszDelUser : WIN {
	
	private string uid;
	private string nick;
	
	public winSojuszDelUser(){
		
	}
	
	public override void Open(ArrayList Da) {
		uid = (string)Da[2];
		nick = (string)Da[3];
		
		transform.Find("Nick").GetComponent<UILabel>().text = nick;
	}
	
	public void SendSojuszDelUser(){
		// Convert.ToInt32 throws FormatException for non-numeric text and returns 0 for null.
		int Uid = Convert.ToInt32(uid);
		GUIWindowsCtrl GWC = GUIWindowsCtrl.getInstance();
		
		string action = "DelUser";
		ArrayList L = new ArrayList();
		L.Add(Uid);
		GWC.OnClickWinSojusz(action,L);
		
		CloseNow();
		
	}
}
