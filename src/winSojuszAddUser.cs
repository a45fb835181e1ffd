/*
 * Shows a message from the data and, on send, passes the typed nick to the alliance handler as
 * AddUser, then closes at once.
 */
using UnityEngine;
using System.Collections;

public class winSojuszAddUser : WIN {
	
	public winSojuszAddUser(){
		
	}
	
	public override void Open(ArrayList Da) {
		
		ArrayList L = (ArrayList)Da[2];
		
		string Msg = (string)L[0];
		
		Transform gmsg = transform.Find("MSG");
		gmsg.GetComponent<UILabel>().text = Msg; 
	}
	
	public void SendSojuszAddUser(){
		string Nick = transform.Find("Nick").GetComponentInChildren<UILabel>().text;
		GUIWindowsCtrl GWC = GUIWindowsCtrl.getInstance();
		
		// The action name selects what the alliance handler does with the nick list.
		string action = "AddUser";
		ArrayList L = new ArrayList();
		L.Add(Nick);
		GWC.OnClickWinSojusz(action,L);
		
		CloseNow();
		
	}
}
