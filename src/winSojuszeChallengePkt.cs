/*
 * Lists one alliance's members with their points. The header shows the alliance tag and name and
 * may load its logo. Each record becomes a grid row with position, nick, club, points and a status
 * sprite. Repositioning and the scroll reset wait for the next Update through a flag, and the
 * row's message button reads the uid back from its row.
 */
using System;
using System.Collections;
using UnityEngine;

public class winSojuszeChallengePkt : WIN
{
    public UIGrid Grid;
	public UIScrollView Scroll;
	
    public Transform RowPrefab;
	
	protected bool isAfterUpdateData = false;
	protected int SojuszID = 0;

    public override void Open(ArrayList Da)
    {
		//	parse incoming data
		var Info = (ArrayList)Da[2];
		var L    = (ArrayList)Da[3];
		
        // Old rows are cleared before the new list is added.
        CleanGrid(Grid);
		
		SojuszID = (int)Info[0];
		string sShort = (string)Info[1];
		string sName = (string)Info[2];
		string logDir = (string)Info[3];
		transform.Find("Nazwa").GetComponent<UILabel>().text = "[a9a9a9][ " + sShort + " ][-] " + sName;
		// An avatar is loaded only when a logo path is supplied; an AvatarImg component is added
		// on the first open that has one and reused after.
		if (logDir != string.Empty) {
			Transform Ava = transform.Find("AV");
			if (Ava.GetComponent<AvatarImg>() == null) Ava.gameObject.AddComponent<AvatarImg>();
			AvatarImg A = Ava.GetComponent<AvatarImg>();
			A.SetUrl(logDir);
		}
		
		// Records are read by index: pos, uid, nick, club, status, points. Status is an int, so
		// status 3 uses the sprite SojuszStatus3.
		foreach (ArrayList row in L)
		{
			Transform R = Add2Grid(Grid, RowPrefab);
			
			int pos = (int)row[0];
			int uid = (int)row[1];
			string nick = (string)row[2];
			string clubname = (string)row[3];
			int status = (int)row[4];
			int pkt = (int)row[5];
			R.Find("uid").GetComponent<UILabel>().text = uid.ToString();
			R.Find("Pos").GetComponent<UILabel>().text = pos.ToString() + ".";
			R.Find("Nick").GetComponent<UILabel>().text = nick;
			R.Find("Klub").GetComponent<UILabel>().text = clubname;
			R.Find("Pkt").GetComponent<UILabel>().text = pkt.ToString();
			
			R.Find("Status").GetComponent<UISprite>().spriteName = "SojuszStatus" + status;
		}
		// The template is hidden after cloning so it does not show as a row itself.
		RowPrefab.gameObject.SetActive(false);
		
		isAfterUpdateData = true;		
    }

	void Update()
	{
		if (isAfterUpdateData) {
			AfterUpdateData();
			isAfterUpdateData = false;
		}	
	}

    public void AfterUpdateData()
    {
        // The grid is repositioned first so the scroll reset uses the new row bounds.
        Grid.Reposition();
        Scroll.ResetPosition();
    }
	
	
	public void BT_ShowMsg()
	{
		var H = UICamera.hoveredObject.transform;
		var HL = H.parent;
		var sUID = HL.Find("uid").GetComponent<UILabel>().text;
		
		int UID = Convert.ToInt32(sUID);
		
		GUIWindowsCtrl.getInstance().OnClickWinMailBox("Msg", new ArrayList() { UID});
	}
}
