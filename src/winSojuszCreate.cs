/*
 * Shows an optional message and, on send, passes the typed name and short name to the alliance
 * handler as Create, then closes.
 */
using UnityEngine;
using System.Collections;

public class winSojuszCreate : WIN {
	
	public winSojuszCreate(){
		
	}
	
	public override void Open(ArrayList Da) {
		
		ArrayList L = (ArrayList)Da[2];
		
		string Msg = (string)L[0];
		
		// An empty message leaves the MSG label's prefab text unchanged.
		if( Msg != string.Empty ){
			Transform gmsg = transform.Find("MSG");
			gmsg.GetComponent<UILabel>().text = Msg; 
		}
	}
	
	public void SendSojuszCreate(){
		string Nazwa = transform.Find("Nazwa").GetComponentInChildren<UILabel>().text;
		string Short = transform.Find("Short").GetComponentInChildren<UILabel>().text;
		
		GUIWindowsCtrl GWC = GUIWindowsCtrl.getInstance();
		
		string action = "Create";
		ArrayList L = new ArrayList();
		// Order matters: name first, then short name.
		L.Add(Nazwa);
		L.Add(Short);
		GWC.OnClickWinSojusz(action,L);
		
		CloseNow();
		
	}
}
