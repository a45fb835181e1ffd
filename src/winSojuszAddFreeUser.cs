/*
 * Shows a message from the data and, on send, passes the typed nick to the alliance handler as
 * AddFreeUser, then closes at once.
 */
using UnityEngine;
using System.Collections;

public class winSojuszAddFreeUser : WIN {
	
	public winSojuszAddFreeUser(){
		
	}
	
	public override void Open(ArrayList Da) {
		
		ArrayList L = (ArrayList)Da[2];
		
		string Msg = (string)L[0];
		
		Transform gmsg = transform.Find("MSG");
		gmsg.GetComponent<UILabel>().text = Msg; 
		
	}
	
	public void SendSojuszAddFreeUser(){
		// GetComponentInChildren takes the first UILabel on Nick or its children.
		string Nick = transform.Find("Nick").GetComponentInChildren<UILabel>().text;
		GUIWindowsCtrl GWC = GUIWindowsCtrl.getInstance();
		string action = "AddFreeUser";
		ArrayList L = new ArrayList();
		L.Add(Nick);
		GWC.OnClickWinSojusz(action,L);
		CloseNow();
	}
}
