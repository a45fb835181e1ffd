/*
 * Shows two level numbers from the opening data and shows the create button only when the
 * permission flag is true. The button asks the gold team controller to start creation.
 */
using UnityEngine;
using System.Collections;

public class winGoldTeamNieWTeam : WIN
{
	public override void Open( ArrayList Da )
	{
		ArrayList L = (ArrayList)Da[2];
		bool permCreate = (bool)L[0];
		int lpC = (int)L[1];
		int lpA = (int)L[2];
		
		UILabel PC = transform.Find("CreatePoziom").GetComponent<UILabel>();
		UILabel PA = transform.Find("AddPoziom").GetComponent<UILabel>();
		
		PC.text = lpC.ToString();
		PA.text = lpA.ToString();
		
		Transform BT_CR = transform.Find("BT_Create");
		
		BT_CR.gameObject.SetActive(permCreate);
	}
	
	
	public void SendGoldTeamCreate()
	{
		GUIWindowsCtrl.getInstance().OnClickWinGoldTeam("Create");
	}
}
