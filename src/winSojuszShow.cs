/*
 * Builds the alliance view from a three-part payload: header info, the member list and the
 * invitation list. Open first clears the old grid rows. It then fills the header and clones one
 * row per member slot, followed by a separator and one row per invited slot. Finally it hides the
 * templates and sets a flag that Update uses to reposition the grid and reset the scroll. The row
 * buttons read the uid, nick and status back from labels in their own row and hand them to the
 * window controller.
 */
using System;
using System.Collections;
using UnityEngine;

public class winSojuszShow : WIN
{
    public Transform Grid;
	public Transform Scroll;

    /// <summary>
    /// These are templates cloned for member rows, invited rows and the separator placed before the
    /// invited rows. The clean-up loop in Open skips them when they sit among the grid's children.
    /// </summary>
    public Transform RowPrefab;
    public Transform RowPrefabFree;
    public Transform SpanRowPrefab;
	
	/// <summary>
	/// Set at the end of Open and consumed once by Update.
	/// </summary>
	protected bool isAfterUpdateData = false;
	/// <summary>
	/// Kept from the header so that SendShowSojuszProgress can name this alliance.
	/// </summary>
	protected int SojuszID = 0;


    public override void Open(ArrayList Da)
    {
		//	parse incoming data
		var DataSet = (ArrayList)Da[2];
		
		var SojuszInfo = (ArrayList)DataSet[0];
		var SojuszMembers = (ArrayList)DataSet[1];
		var SojuszZaproszenia = (ArrayList)DataSet[2];

		//	clean
		var GRID = Grid.GetComponent<UIGrid>();
        // Destroy takes effect at frame end, so old rows still count as children until then; they
        // are removed before the grid repositions next Update. The row prefabs stay.
        for (int i = 0, imax = GRID.transform.childCount; i < imax; i++)
        {
            Transform child = GRID.transform.GetChild(i);
            if (child == RowPrefab || child == RowPrefabFree || child == SpanRowPrefab) continue;
            UnityEngine.Object.Destroy(child.gameObject);
        }
		
		// The header is read by fixed index from 0 to 12, so a shorter list throws on the first
		// missing index.
		SojuszID = (int)SojuszInfo[0];
		int countUsers = (int)SojuszInfo[1];
		string sShort = (string)SojuszInfo[2];
		string sName = (string)SojuszInfo[3];
		int Pkt = (int)SojuszInfo[4];
		int Val = (int)SojuszInfo[5];
		int Max = (int)SojuszInfo[6];
		bool CanManage = (bool)SojuszInfo[7];
		int SojuszStart = (int)SojuszInfo[8];
		int Zaproszenia = (int)SojuszInfo[9];
		bool CanAdd = (bool)SojuszInfo[10];
		string logDir = (string)SojuszInfo[11];
		bool CanDailyQuest = (bool)SojuszInfo[12];
		
		// The invitation tab (Zaproszenie) is shown only when the user count is zero.
		bool isJoin = countUsers == 0;
		
		
		//	window tab
		transform.Find("Zaproszenie").gameObject.SetActive(isJoin);
		// shortcut
		transform.Find("BT_DailyQuestAlly").gameObject.SetActive(CanDailyQuest);

		
		// The bracketed colour code greys the short tag and [-] ends the colour. For example, tag
		// ABC and name Foo render as a grey "[ ABC ]" followed by "Foo".
		transform.Find("Nazwa").GetComponent<UILabel>().text = "[a9a9a9][ " + sShort + " ][-] " + sName;
		UIProgressBar bar = transform.Find("Progress").GetComponent<UIProgressBar>();
		// For example, Val 30 and Max 120 give a bar value of 0.25 and the label 30/120.
		bar.value = (float)Val/(float)Max;
		UILabel stepLabel = transform.Find("Progress").GetComponentInChildren<UILabel>();
		stepLabel.text = Val + "/" + Max;
		// A logo is loaded only when a path is given. The AvatarImg component is added on the
		// first such open and reused after that.
		if (logDir != string.Empty) {
			Transform Ava = transform.Find("AV");
			if (Ava.GetComponent<AvatarImg>() == null) Ava.gameObject.AddComponent<AvatarImg>();
			AvatarImg A = Ava.GetComponent<AvatarImg>();
			A.SetUrl(logDir);	
		}
		
		int membersSize = SojuszMembers.Count;
		// plus free slots
		for (int i = 0; i < SojuszStart; ++i) {
			int sPos = i + 1;
            // Member rows are cloned and reparented by hand. Each clone copies the grid's layer
            // and is forced to unit scale so it matches the grid.
            Transform row = UnityEngine.Object.Instantiate(RowPrefab, new Vector3(0, 0, 0), Quaternion.identity);
            row.name = sPos.ToString();
            row.transform.parent = GRID.transform;
            row.localScale = new Vector3(1, 1, 1);
			row.gameObject.SetActive(true);
			row.gameObject.layer = GRID.gameObject.layer;
			
			int uid = 0;
			string nick = string.Empty;
			string clubname = string.Empty;
			string sStatus = string.Empty;
			string rank = string.Empty;
			string exp = string.Empty;
			
			bool IsOnLine = false;
			bool canEdit = false;
			bool canDel = false;
			
			bool isFreeSlot = true;
			if (SojuszMembers.Count > i) {
				var P = (ArrayList)SojuszMembers[i];
				
				uid = 	   (int)P[0];
				nick =     (string)P[1];	
				clubname = (string)P[2];
				// Status, rank and exp go through ToString, so any boxed value is accepted.
				// Indices 6 and 7 of a member record are not read.
				sStatus =  P[3].ToString();
				rank = P[4].ToString();//rank
				exp = P[5].ToString(); //exp

				IsOnLine =  (bool)P[8];
				
				canEdit =  (bool)P[9];
				canDel =   (bool)P[10];
				isFreeSlot = false;
			}

			
			

            // uid, Nick and status are written to labels so that BT_DelUser, BT_EditUser,
            // BT_ShowMsg and BT_ShowUser can read them back from the row. A free slot shows uid 0.
            row.Find("uid").GetComponent<UILabel>().text = uid.ToString();
            row.Find("Pos").GetComponent<UILabel>().text = sPos.ToString() + ".";
            row.Find("Nick").GetComponent<UILabel>().text = nick;
            row.Find("Klub").GetComponent<UILabel>().text = clubname;
			row.Find("Elite").GetComponent<UILabel>().text = rank;
			row.Find("ExpWeek").GetComponent<UILabel>().text = exp;
			row.Find("status").GetComponent<UILabel>().text = sStatus.ToString();
			// The sprite name is built from the status text, so status 2 uses SojuszStatus2. A
			// free slot gets the bare name SojuszStatus.
			row.Find("Status").GetComponent<UISprite>().spriteName = "SojuszStatus" + sStatus;
			row.Find("OnLine").GetComponent<UISprite>().spriteName = IsOnLine ? "OnLine_on" : "OnLine_off";
			// Free slots lose the online marker, the status text and the message button.
			if (isFreeSlot) {
				row.Find("OnLine").gameObject.SetActive(false);
				row.Find("status").GetComponent<UILabel>().text = string.Empty;
				row.Find("BT_Msg").gameObject.SetActive(false);
	            row.Find("Pos").GetComponent<UILabel>().text = sPos.ToString() + ".";
			}
			
			//	BTN
			Transform BtEdit= row.Find("BT_Edit");
            // Edit and delete visibility comes from each member record's own flags.
            BtEdit.gameObject.SetActive(canEdit);
			if (canEdit) { }
			Transform BtDel = row.Find("BT_Del");
            BtDel.gameObject.SetActive(canDel);
			if (canDel) { }
			Transform BtAdd = row.Find("BT_Add");
			// The add button keeps the template's state only on a free slot while CanAdd is true.
			// Everywhere else it is hidden.
			if (CanAdd && isFreeSlot) { }
			else {
				BtAdd.gameObject.SetActive(false);
			}
		}
		
		//  FREE
		int freeSize = SojuszZaproszenia.Count;
		// plus free POOL
		if (Zaproszenia > 0) Add2Grid(Grid, SpanRowPrefab);
		
		// Zaproszenia sets the number of invited slots, and the separator row is added above them
		// only when that number is positive. Invitation records fill the first slots and the rest
		// stay free.
		for (int i = 0; i < Zaproszenia; ++i) {
			int sPos = i + 1;
            Transform row = Add2Grid(Grid, RowPrefabFree);
			row.gameObject.SetActive(true);

			int fUid = 0;
			string fNick = string.Empty;
			string fClub = string.Empty;
			string fStatus = string.Empty;
			string fExp = string.Empty;
			string fElite = string.Empty;
			
			bool fIsOnLine = false;
			bool fCanEdit = false;
			bool fCanDel = false;
			
			bool fIsFreeSlot = true;
			if (SojuszZaproszenia.Count > i) {
				var P = (ArrayList)SojuszZaproszenia[i];
				
				// Invitation records use a different index layout from member records: exp is at
				// 4, elite at 5, online at 7, and the edit and delete flags at 8 and 9.
				fUid = 	      (int)P[0];
				fNick =     (string)P[1];	
				fClub = 	(string)P[2];
				fStatus =   P[3].ToString();
				fExp = P[4].ToString(); //week exp	
				fElite = P[5].ToString();
				fIsOnLine =  (bool)P[7];
				
				fCanEdit =   (bool)P[8];
				fCanDel =    (bool)P[9];
				fIsFreeSlot = false;
			}
			
			

            row.Find("uid").GetComponent<UILabel>().text = fUid.ToString();
            row.Find("Pos").GetComponent<UILabel>().text = sPos.ToString() + ".";
            row.Find("Nick").GetComponent<UILabel>().text = fNick;
            row.Find("Klub").GetComponent<UILabel>().text = fClub;
			row.Find("ExpWeek").GetComponent<UILabel>().text = fExp;
			row.Find("status").GetComponent<UILabel>().text = fStatus.ToString();
			row.Find("Status").GetComponent<UISprite>().spriteName = "SojuszStatus" + fStatus;
			row.Find("OnLine").GetComponent<UISprite>().spriteName = fIsOnLine ? "OnLine_on" : "OnLine_off";
			if (fIsFreeSlot) {
				row.Find("OnLine").gameObject.SetActive(false);
				row.Find("status").GetComponent<UILabel>().text = string.Empty;
				row.Find("BT_Msg").gameObject.SetActive(false);
	            row.Find("Pos").GetComponent<UILabel>().text = sPos.ToString() + ".";
			}
			
			//	BTN
			Transform BtEdit= row.Find("BT_Edit");
            BtEdit.gameObject.SetActive(fCanEdit);
			if (fCanEdit) { }
			Transform BtDel = row.Find("BT_Del");
            BtDel.gameObject.SetActive(fCanDel);
			if (fCanDel) { }
			Transform BtAdd = row.Find("BT_Add");
			// Unlike member rows, the add button on a free invited slot does not depend on CanAdd.
			if (fIsFreeSlot) { }
			else {
				BtAdd.gameObject.SetActive(false);
			}
		}
		
		// The templates are hidden only after all cloning is done, so they don't show as rows
		// themselves. Each clone was activated explicitly above.
		RowPrefabFree.gameObject.SetActive(false);
        RowPrefab.gameObject.SetActive(false);
        SpanRowPrefab.gameObject.SetActive(false);
		

		
		isAfterUpdateData = true;
	}

	/// <summary>
	/// Runs AfterUpdateData once per Open and then clears the flag.
	/// </summary>
	void Update()
	{
		if (isAfterUpdateData) {
			AfterUpdateData();
			isAfterUpdateData = false;
		}	
	}
	
    public void AfterUpdateData()
    {
        UIGrid ct = Grid.GetComponent<UIGrid>();
		ct.Reposition();
		
        UIScrollView st = Scroll.GetComponent<UIScrollView>();
		// The grid is repositioned before the scroll reset, so the scroll view measures the new
		// rows.
		st.ResetPosition();
	}
	
	
	
	
    public void SendSojuszAddUser()
    {
        GUIWindowsCtrl.getInstance().OnClickWinSojusz("AddUser");
    }
	
    public void SendSojuszAddFreeUser()
    {
        GUIWindowsCtrl.getInstance().OnClickWinSojusz("AddFreeUser");
    }




	/// <summary>
	/// The row is found as the parent of the hovered object. This means the button must be a direct
	/// child of the row that holds the uid and Nick labels, and the same holds for the other row
	/// buttons in this class.
	/// </summary>
	public void BT_DelUser()
	{
		var H = UICamera.hoveredObject.transform;
		var HL = H.parent;
		string uid = HL.Find("uid").GetComponent<UILabel>().text;
		string nick = HL.Find("Nick").GetComponent<UILabel>().text;
		
		GUIWindowsCtrl.getInstance().OnClickWinSojuszDelUser(uid, nick);
	}
	
	
	
	/// <summary>
	/// Passes the status label text as it is; for a free slot that text is empty.
	/// </summary>
	public void BT_EditUser()
	{
		var H = UICamera.hoveredObject.transform;
		var HL = H.parent;
		string uid= HL.Find("uid").GetComponent<UILabel>().text;
		string nick = HL.Find("Nick").GetComponent<UILabel>().text;
		string status = HL.Find("status").GetComponent<UILabel>().text;
		
		GUIWindowsCtrl.getInstance().OnClickWinSojuszEditUser(uid, nick, status);
	}
	
	
	
	
    public void SendSojuszZaproszenieAkceptuj()
    {
        GUIWindowsCtrl.getInstance().OnClickWinSojusz("ZaproszenieAkceptuj");
    }
	
    public void SendSojuszZaproszenieOdrzuc()
    {
        GUIWindowsCtrl.getInstance().OnClickWinSojusz("ZaproszenieOdrzuc");
    }



	
    /// <summary>
    /// Sends the SojuszID stored by the last Open.
    /// </summary>
    public void SendShowSojuszProgress()
    {
        GUIWindowsCtrl.getInstance().OnClickWinSojusz("Progress", new ArrayList(){
                    SojuszID
        });
    }
	
	public void BT_ShowMsg()
	{
		var H = UICamera.hoveredObject.transform;
		var HL = H.parent;
		var sUID = HL.Find("uid").GetComponent<UILabel>().text;
		
		// Convert.ToInt32 throws a FormatException if the label is not numeric.
		int UID = Convert.ToInt32(sUID);
		
		GUIWindowsCtrl.getInstance().OnClickWinMailBox("Msg", new ArrayList() { UID});
	}
	
    public void BT_Msg2All()
    {
		
		GUIWindowsCtrl.getInstance().OnClickWinSojuszMsg2All();
    }
	
	public void BT_ShowUser() {
		var H = UICamera.hoveredObject.transform;
		var HL = H.parent;
		var sUID = HL.Find("uid").GetComponent<UILabel>().text;
		
		int UID = Convert.ToInt32(sUID);
		
		// ShowUser is called on the class itself, not through getInstance.
		GUIWindowsCtrl.ShowUser(UID);
	}
}
