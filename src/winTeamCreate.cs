/*
 * Shows the server message only when it is non-empty, otherwise keeping MSG's current text. On
 * send, it forwards the typed name and short name to the team controller as "Create", then closes.
 */
using UnityEngine;
using System.Collections;

public class winTeamCreate : WIN {
	public winTeamCreate() {}
	
	public override void Open(ArrayList Da) {
		var B = (ArrayList)Da[2];
		var M = (string)B[0];
		if (M != string.Empty) {
			transform.Find("MSG").GetComponent<UILabel>().text = M;
		}
	}
	public void SendTeamCreate() {
		string name = transform.Find("Nazwa").GetComponentInChildren<UILabel>().text;
		string nameShort = transform.Find("Short").GetComponentInChildren<UILabel>().text;
		var gui = GUIWindowsCtrl.getInstance(); 
		var func = "Create"; 
		var data = new ArrayList(); 
		data.Add(name); 
		data.Add(nameShort); 
		gui.OnClickWinTeam(func,data);
		CloseNow();
	}
}
