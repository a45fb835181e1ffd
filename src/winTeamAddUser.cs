/*
 * Shows a server message in MSG. On send, it passes the text in the Nick field to the team
 * controller as an "AddUser" request, then closes.
 */
using UnityEngine;
using System.Collections;

public class winTeamAddUser : WIN {
	public winTeamAddUser() {}
	
	public override void Open(ArrayList Da) {
		var B = (ArrayList)Da[2];
		var M = (string)B[0];
		transform.Find("MSG").GetComponent<UILabel>().text = M;
	}

	public void SendTeamAddUser() {
		string nick = transform.Find("Nick").GetComponentInChildren<UILabel>().text;
		var gui = GUIWindowsCtrl.getInstance(); 
		var func = "AddUser"; 
		var data = new ArrayList(); 
		data.Add(nick); 
		gui.OnClickWinTeam(func,data);
		CloseNow();
	}
}
