/*
 * Builds a gold team view from an info array and a member list. It clears the grid, fills the
 * header, flag, avatar and points bar, then instantiates one row per team slot. Buttons on each
 * row read the uid, nick and status labels back from that row. Grid layout is deferred to Update
 * through the isAfterUpdateData flag.
 */
using UnityEngine;
using System.Collections;


public class winGoldTeamShow : WIN
{	
	public Transform	Grid;
	public Transform	Scroll;
	public Transform	RowPrefab;
	
	public uiProgressPro uiPP;
	
	protected bool isAfterUpdateData = false;
		
	public override void Open( ArrayList Da )
	{
		ArrayList L = (ArrayList)Da[2];
		
		ArrayList INFO = (ArrayList)L[0];
		ArrayList DATA = (ArrayList)L[1];
		
		UIGrid G = Grid.GetComponent<UIGrid>();
		// Old rows are destroyed so the grid holds only this open's slots.
		int CC = G.transform.childCount;
		for(int j=0;j<CC;j++)
		{
			Transform tt = G.transform.GetChild(j);
			Destroy(tt.gameObject);
		}
		
		int tid = (int)INFO[0];
		int TYP = (int)INFO[1];
		string shortName = (string)INFO[2];
		string nazwa = (string)INFO[3];		
		string flag = (string)INFO[4];
		bool izaproszony = (bool)INFO[5];		
		int maxC = (int)INFO[6];
		int pkt = (int)INFO[7];
		int pkt_lim = (int)INFO[8];		
		bool permEdit = (bool)INFO[9];
        string avatar = (string)INFO[10];
				
		// The invitation panel is visible only when TYP is 0.
		bool zap = (TYP == 0);				
		transform.Find("Zaproszenie").gameObject.SetActive(zap);		
		
		// The short name is wrapped in grey colour markup and placed in front of the full name.
		transform.Find("Nazwa").GetComponent<UILabel>().text = "[a9a9a9]["+shortName+"][-] "+nazwa;
		// The bar fills by the ratio of points to the limit. For example, 250 of 1,000 gives 0.25.
		transform.Find("ScrollElite").GetComponent<UIProgressBar>().value = (float)pkt / (float)pkt_lim;
		transform.Find("ScrollElite").GetComponentInChildren<UILabel>().text = pkt.ToString("N0") +" / "+pkt_lim.ToString("N0");
		
		int S = DATA.Count;
			
		if (avatar != string.Empty)
		{
			Debug.Log("Try download: " + avatar);
			Transform AV = transform.Find("AV");
			// An AvatarImg is added only on the first open that has an avatar; later opens reuse it.
			if (AV.GetComponent<AvatarImg>() == null) AV.gameObject.AddComponent<AvatarImg>();
            AvatarImg comp = AV.GetComponent<AvatarImg>();
            comp.SetUrl(avatar);
		}
		
		UISprite S2 = transform.Find("Flag").GetComponent<UISprite>();
		if(S2.atlas.GetSprite(flag) != null)
		{
			S2.spriteName = flag;
		}
		
		// One row is made per slot up to maxC, whether filled or not. With maxC = 5 and three
		// members, rows 4 and 5 are empty slots.
		for(int n=0;n<maxC;n++)
		{
			int num = (n+1);
			
			Transform row = Transform.Instantiate(RowPrefab, new Vector3(0f,0f,0f) ,  Quaternion.identity);
	    	row.name = num.ToString();
	    	row.transform.parent = G.transform;
	    	row.localScale = new Vector3(1f, 1f, 1f);
	    	row.gameObject.SetActive(true);
	    	row.gameObject.layer = G.gameObject.layer;
			
			
			int uid = 0;
			string nick = string.Empty;
			string klub = string.Empty;
			string pkt_team = string.Empty;
			string tstatus = string.Empty;
			bool tOL = false;
			bool tD = false;
			bool tA = false;
			bool nobody = true;
			
			// Only the first S slots take member data. The rest keep the defaults, including uid 0
			// and nobody = true.
			if(S > n)
			{
				ArrayList D = (ArrayList)DATA[n];
				
				uid      = (int)D[0];
				nick     = (string)D[1];
				klub     = (string)D[2];
				pkt_team = D[3].ToString();
				tstatus  = D[4].ToString();
				tOL      = (bool)D[5];
				tD       = (bool)D[6];
				tA       = (bool)D[7];
				
				nobody = false;
			}
			
			row.Find("uid").GetComponent<UILabel>().text = uid.ToString();		
			row.Find("Pos").GetComponent<UILabel>().text = num.ToString()+".";
			row.Find("Nick").GetComponent<UILabel>().text = nick;
			row.Find("Klub").GetComponent<UILabel>().text = klub;
			row.Find("Pkt").GetComponent<UILabel>().text = pkt_team;
			// The status label is the raw number that BT_EditUser passes on and
			// winGoldTeamEditUser parses into its popup index.
			row.Find("status").GetComponent<UILabel>().text = tstatus.ToString();
			
			row.Find("Status").GetComponent<UISprite>().spriteName = "SojuszStatus"+tstatus;
			row.Find("OnLine").GetComponent<UISprite>().spriteName = (tOL ? "OnLine_on" : "OnLine_off");
						
			// Empty slots hide the online icon and the message button and clear the status text.
			if(nobody)
			{
				row.Find("OnLine").gameObject.SetActive(false);
				row.Find("status").GetComponent<UILabel>().text = string.Empty;
				row.Find("BT_Msg").gameObject.SetActive(false);
			}
			
			Transform BT_ED = row.Find("BT_Edit");
			
			// The edit and delete buttons follow the member's tD and tA flags, so they stay hidden
			// on empty slots.
			BT_ED.gameObject.SetActive(tD);
			
			Transform BT_DE = row.Find("BT_Del");
			
			BT_DE.gameObject.SetActive(tA);
			
			Transform BT_ADD = row.Find("BT_Add");			
			// BT_Add is left as it is in the prefab only on an empty slot when the viewer has edit
			// permission. Every other row hides it.
			if(permEdit && nobody)continue;			
			BT_ADD.gameObject.SetActive(false);						
		}
		
		// The prefab is hidden after use, while the copies were activated one by one above.
		RowPrefab.gameObject.SetActive(false);
		
		isAfterUpdateData = true;
	}
	
	void Update()
	{
		if(isAfterUpdateData)
		{
			AfterUpdateData();
			isAfterUpdateData = false;
		}	
	}
	
	public void AfterUpdateData()
	{	
		UIGrid G = Grid.GetComponent<UIGrid>();
		G.Reposition();
		
		UIScrollView S = Scroll.GetComponent<UIScrollView>();
		S.ResetPosition();		
		
	}
	
	
	public void SendTeamAddUser()
	{
		GUIWindowsCtrl.getInstance().OnClickWinGoldTeam("AddUser");
	}
	public void BT_DelUser()
	{
		Transform T = UICamera.hoveredObject.transform;
		Transform P = T.parent;
		// The parent of the clicked button is the row, so its uid and Nick labels identify the
		// member to remove.
		string suid = P.Find("uid").GetComponent<UILabel>().text;
		string nick = P.Find("Nick").GetComponent<UILabel>().text;
		
		GUIWindowsCtrl.getInstance().OnClickWinGoldTeamDelUser(suid, nick);
	}
	
	public void BT_EditUser()
	{
		Transform T = UICamera.hoveredObject.transform;
		Transform P = T.parent;
		string suid = P.Find("uid").GetComponent<UILabel>().text;
		string nick = P.Find("Nick").GetComponent<UILabel>().text;
		string status = P.Find("status").GetComponent<UILabel>().text;
		
		GUIWindowsCtrl.getInstance().OnClickWinGoldTeamEditUser(suid, nick, status);
	}	
	
	public void SendTeamZaproszenieAkceptuj()
	{
		GUIWindowsCtrl.getInstance().OnClickWinGoldTeam("ZaproszenieAkceptuj");
	}
	public void SendTeamZaproszenieOdrzuc()
	{
		GUIWindowsCtrl.getInstance().OnClickWinGoldTeam("ZaproszenieOdrzuc");
	}

    public void BT_ShowMsg()
    {
        Transform T = UICamera.hoveredObject.transform;
        Transform P = T.parent;
        string suid = P.Find("uid").GetComponent<UILabel>().text;
        int uid = System.Convert.ToInt32(suid);

        GUIWindowsCtrl.getInstance().OnClickWinMailBox("Msg", new ArrayList() { uid });
    }

}
