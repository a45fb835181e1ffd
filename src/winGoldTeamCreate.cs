/*
 * Collects a team name and short name from two input fields, sends them to the gold team
 * controller as a Create request, and closes the window.
 */
using UnityEngine;
using System.Collections;

public class winGoldTeamCreate : WIN
{
	public override void Open( ArrayList Da )
	{
		ArrayList L = (ArrayList)Da[2];		
		string msg = (string)L[0];
		
		// An empty message keeps the MSG label's existing text instead of blanking it.
		if(msg != string.Empty)
		transform.Find("MSG").GetComponent<UILabel>().text = msg;
	}
	public void SendTeamCreate()
	{
		string name = transform.Find("Nazwa").GetComponentInChildren<UILabel>().text;
		string shortname = transform.Find("Short").GetComponentInChildren<UILabel>().text;
		
		GUIWindowsCtrl.getInstance().OnClickWinGoldTeam("Create", new ArrayList(){name, shortname});
		
		CloseNow();
	}
}
