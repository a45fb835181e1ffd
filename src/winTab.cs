/*
 * Renders a paged ranking table from a server payload and sends navigation requests back. Open
 * reads tab type, sub-tab, page and page count, the sub-tab ids and the rows. It disables the
 * buttons for the current tab and sub-tab and rebuilds the grid from one of two row prefabs:
 * alliance rows for the two alliance tabs, player rows otherwise. The viewer's own row is
 * highlighted, and grid layout waits for the next Update. Each handler builds a "Tab" request of
 * tab, sub-tab and page for Send.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class winTab : WIN {

	public UILabel Title;	
	public List<UIButton> MenuButtons;
	
	public Transform Grid;
	public Transform RowPrefab;
	public Transform RowPrefabSojusz;
	
	protected bool isAfterUpdateData = false;
	
	protected  string TAB  = string.Empty;
	protected  string PTAB = string.Empty;
	protected  int PAGE;
	protected  int MAX_PAGE;
	protected ArrayList GR;
	public 	winTab() {}
	
	public override void Open(ArrayList Da) {
		
		RowPrefab.gameObject.SetActive(false);
		RowPrefabSojusz.gameObject.SetActive(false);
		
		var TYPE = (ArrayList)Da[2];
		GR		 = (ArrayList)Da[3];
		
		var Tab	    = (ArrayList)Da[4];
		TAB			= (string)TYPE[0];
		PTAB		= (string)TYPE[1];
		PAGE		= (int)	  TYPE[2];
		MAX_PAGE	= (int)	  TYPE[3];
		
		// Nick search is offered only for these four tab types, and the input is cleared on each
		// Open.
		var IS_SEARCH = (
			TAB == "Elite" ||
			TAB == "EliteKraj" ||
			TAB == "EliteKlub" ||
			TAB == "Exp");
		
		Title.text =  TranslateIT("Tab" + TAB );
		
		// The button named "BT_" plus the current tab is disabled as the selected one, and all
		// others are re-enabled, since the buttons keep their state between Opens.
		foreach(UIButton BT in MenuButtons) {
			if (BT.name == "BT_" + TAB) {
				BT.enabled = false;
				BT.SetState(UIButtonColor.State.Disabled,true);
				continue;
			}
			BT.enabled = true;
			BT.SetState(UIButtonColor.State.Normal,true);
		}
		
		transform.Find("Search").gameObject.SetActive(IS_SEARCH);
		transform.Find("Search").Find("Nick").GetComponent<UIInput>().value = string.Empty;
		
		// Up to eight sub-tab buttons BT1..BT8 are handled, and button i is shown only when GR has
		// at least i entries. For example, three ids show BT1 to BT3 and hide BT4 to BT8. Buttons
		// missing from the hierarchy are skipped.
		for(var i=1;i<=8;++i) {
			
			var IS_BTG = (GR.Count >= i);
			
			var Trs = transform.Find("BT" + i.ToString());
			
			if (Trs == null) {
				continue;
			}
			Trs.gameObject.SetActive(IS_BTG);
			
			if (IS_BTG == false) {
				continue;
			}
			string GRN = (string)GR[i-1];
			
			var TrGRN = Trs.Find("id").GetComponent<UILabel>();
			TrGRN.text = GRN;
			var TrGRT = Trs.Find("Label").GetComponent<UILabel>();
			// The visible label gets a translation key built from tab and sub-tab id, while the id
			// label keeps the raw id that BT_GR sends.
			TrGRT.text = "{lng_Tab" + TAB + GRN + "}";

			var BT = Trs.GetComponent<UIButton>();
			if (GRN == PTAB) {
				BT.enabled = false;
				BT.SetState(UIButtonColor.State.Disabled,true);
				continue;
			}
			BT.enabled = true;
			BT.SetState(UIButtonColor.State.Normal,true);
		}
		
		
		// Unity applies Destroy at the end of the frame, so the old rows remain children while the
		// new ones are added below; Reposition runs later in Update.
		UIGrid G = Grid.GetComponent<UIGrid>();
		var j = G.transform.childCount;
		for(var i=0;i<j;++i) {
			var Element = G.transform.GetChild(i);
			Destroy(Element.gameObject);
		}
		
		transform.Find("Help").GetComponent<ToolTip>().SetText("{lng_TabInfo" + TAB + "}");
		// page up/down
		var PAGEUP   = true;
		var PAGEDOWN = true;
		// Page 1 disables PageUp and the last page disables PageDown; with a single page both are
		// off.
		if (PAGE == 1) {
			PAGEUP   = false;
		}
		if (PAGE == MAX_PAGE) {
			PAGEDOWN = false;
		}
		
		transform.Find("PageUp").GetComponent<UIButton>().isEnabled 	= PAGEUP;
		transform.Find("PageDown").GetComponent<UIButton>().isEnabled	= PAGEDOWN;

		// Alliance rows hold position, alliance id, short tag, name, level, user id and trend,
		// read by index. The sid and uid labels are what BT_ShowSojusz and BT_ShowMsg read back.
		if (TAB == "Sojusze" || TAB == "SojuszeChallenge" ) {
			transform.Find("TabHead").gameObject.SetActive(false);
			transform.Find("TabHeadSojusz").gameObject.SetActive(true);
			transform.Find("TabHeadSojusz").Find("Pkt").GetComponent<UILabel>().text = "{lng_Tab" + TAB + "Pkt}";
			
			var SojID 	= Me.SojID;
			var l_Tab 	= Tab.Count;
			for(var i=0;i<l_Tab;++i) {
                var row = (ArrayList)Tab[i];
				
				var p		= (int) row[0];
				var sid 	= (int) row[1];
				string t	= (string)row[2];
				string n 	= (string)row[3];
				int lvl		= (int)  row[4];
				int uid		= (int)  row[5];
				int tp		= (int)  row[6];

				var O = Instantiate(RowPrefabSojusz, new Vector3(0, 0, 0), Quaternion.identity);
				O.name = p.ToString();
				O.transform.parent = G.transform;
				
				O.Find("sid").GetComponent<UILabel>().text 		= sid.ToString();
				O.Find("uid").GetComponent<UILabel>().text 		= uid.ToString();
				O.Find("Pos").GetComponent<UILabel>().text 		= p.ToString()+ ".";
				O.Find("Short").GetComponent<UILabel>().text 	= t;
				O.Find("Nazwa").GetComponent<UILabel>().text	= n; 
				O.Find("LVL").GetComponent<UILabel>().text		= lvl.ToString();  

				// The trend sign picks the arrow: positive is up, negative is down and zero shows
				// none.
				var RJ = O.Find("PosChange").GetComponent<UISprite>();
				RJ.spriteName = "none";
				if (tp > 0) {
					RJ.spriteName = "arrowRank_up";
				}
				if (tp < 0) {
					RJ.spriteName = "arrowRank_down";
				}
				
				// Scale is reset after reparenting, and the layer is copied from the grid so the
				// row renders with it.
				O.localScale = new Vector3(1,1,1);
				O.gameObject.SetActive(true);
				O.gameObject.layer = G.gameObject.layer;
				
				// The viewer's own alliance gets a half-transparent green background.
				if (SojID == sid) {
					O.Find("Tlo").GetComponent<UISprite>().color = Color.green;
					O.Find("Tlo").GetComponent<UISprite>().alpha = 0.5f;					
				}
				
			}
			
		} else {
			transform.Find("TabHead").gameObject.SetActive(true);
			transform.Find("TabHeadSojusz").gameObject.SetActive(false);
			transform.Find("TabHead").Find("Pkt").GetComponent<UILabel>().text = "{lng_Tab" + TAB + "Pkt}";
			
			var l_Tab 	= Tab.Count;
			var UID		= Me.UID;
			for(var i=0;i<l_Tab;++i) {
				var row = (ArrayList)Tab[i];

                var p 		= (int)row[0];
				var uid 	= (int)	  row[1];
				string n	= (string)row[2];
				string c	= (string)row[3];
				string f    = (string)row[4];
				int pkt	    = (int)   row[5];
				int tp	    = (int)   row[6];
				var win 	= string.Empty;
				// The win count is optional: rows with fewer than eight fields leave the Win label
				// empty.
				if (row.Count >= 8) {
					win 	= ((int)row[7]).ToString();	
				}
				
				var O = Instantiate(RowPrefab, new Vector3(0, 0, 0), Quaternion.identity);
				O.name = p.ToString();
				O.transform.parent = G.transform;
				
				O.Find("uid").GetComponent<UILabel>().text 		= uid.ToString();
				O.Find("Pos").GetComponent<UILabel>().text 		= p.ToString() + ".";
				O.Find("Nick").GetComponent<UILabel>().text 	= n;
				O.Find("Klub").GetComponent<UILabel>().text 	= c;
				O.Find("Pkt").GetComponent<UILabel>().text 		= pkt.ToString();
				O.Find("Win").GetComponent<UILabel>().text 		= win;
				
				O.Find("Flag").GetComponent<UISprite>().spriteName 	= f;
				
				var RJ = O.Find("PosChange").GetComponent<UISprite>();
				RJ.spriteName = "none";
				if (tp > 0) {
					RJ.spriteName = "arrowRank_up";
				}
				if (tp < 0) {
					RJ.spriteName = "arrowRank_down";
				}
				
				O.localScale = new Vector3(1,1,1);
				O.gameObject.SetActive(true);
				O.gameObject.layer = G.gameObject.layer;
				
				if (UID == uid) {
					O.Find("Tlo").GetComponent<UISprite>().color = Color.green;
					O.Find("Tlo").GetComponent<UISprite>().alpha = 0.5f;					
				}
			}
		}
		
		RowPrefab.gameObject.SetActive(false);
		isAfterUpdateData = true;
			
	}
	
	void Update () {
		if (isAfterUpdateData) {
			AfterUpdateData();
			isAfterUpdateData = false;
		}
	}

	public void AfterUpdateData() {
		UIGrid G 		= Grid.GetComponent<UIGrid>();      
		G.Reposition();
	}
	
	/// <summary>
	/// The new tab is the hovered button's name minus "BT_". It is requested with sub-tab "0" and
	/// page 0.
	/// </summary>
	public void BT_TAB() {
		var BTNAME		= UICamera.hoveredObject.transform.name;
		var NewTAB		 	= Regex.Replace(BTNAME,"BT_",string.Empty);

		var Data = new ArrayList();
		Data.Add("Tab");
		Data.Add(NewTAB);
		Data.Add("0");
		Data.Add(0);
		Send(Data);
	}
	
	public void PageUpHome() {
		var Data = new ArrayList();
		Data.Add("Tab");
		Data.Add(TAB);
		Data.Add(PTAB);
		Data.Add(1);
		Send(Data);
	}
	
	/// <summary>
	/// PageUp and PageDown send PAGE minus or plus one from the last Open; Open disables them at
	/// the ends, e.g. page 1 of 5 allows only PageDown to request 2.
	/// </summary>
	public void PageUp() {
		var Data = new ArrayList();
		Data.Add("Tab");
		Data.Add(TAB);
		Data.Add(PTAB);
		Data.Add(PAGE-1);
		Send(Data);
	}
	/// <summary>
	/// Requests page 0 for the current tab and sub-tab, the same page value that BT_TAB and sendGR
	/// send.
	/// </summary>
	public void PageMe() {
		var Data = new ArrayList();
		Data.Add("Tab");
		Data.Add(TAB);
		Data.Add(PTAB);
		Data.Add(0);
		Send(Data);
	}
	public void PageDown() {
		var Data = new ArrayList();
		Data.Add("Tab");
		Data.Add(TAB);
		Data.Add(PTAB);
		Data.Add(PAGE+1);
		Send(Data);
	}
	public void PageDownEnd() {
		var Data = new ArrayList();
		Data.Add("Tab");
		Data.Add(TAB);
		Data.Add(PTAB);
		Data.Add(MAX_PAGE);
		Send(Data);
	}
	
	void sendGR(string gr) {
		var Data = new ArrayList();
		Data.Add("Tab");
		Data.Add(TAB);
		Data.Add(gr);
		Data.Add(0);
		Send(Data);
	}
	
	/// <summary>
	/// The sub-tab id comes from the id label that Open wrote on the hovered button, and the page
	/// resets to 0.
	/// </summary>
	public void BT_GR() {
		var O 	 = UICamera.hoveredObject.transform;
		var ID   = O.Find("id").GetComponent<UILabel>();
		var gr   = ID.text;
		
		sendGR(gr);
	}
	
	/// <summary>
	/// The nick is read from the Nick input next to the search button; the request asks for page 1
	/// and appends the nick as a fifth element.
	/// </summary>
	public void BT_Search() {
		var O 	 = UICamera.hoveredObject.transform;
		var P 	 = O.parent;
		var N    = P.Find("Nick").GetComponent<UIInput>().value;
		
		var Data = new ArrayList();
		Data.Add("Tab");
		Data.Add(TAB);
		Data.Add(PTAB);
		Data.Add(1);
		Data.Add(N);
		Send(Data);
	}
	
	/// <summary>
	/// The user id is parsed from the clicked row's uid label; Convert.ToInt32 throws
	/// FormatException on non-numeric text.
	/// </summary>
	public void BT_ShowMsg() {
		var O 		= UICamera.hoveredObject.transform;
		var P 		= O.parent;
		var UIDS    = P.Find("uid").GetComponent<UILabel>().text;
		var UID 	= Convert.ToInt32(UIDS);
		
		var gui     = GUIWindowsCtrl.getInstance();
		var func    = "Msg";
		var data    = new ArrayList();
		data.Add(UID);
		gui.OnClickWinMailBox(func,data);
	}


	public void BT_ShowUser() {
		var O 		= UICamera.hoveredObject.transform;
		var P 		= O.parent;
		var UIDS    = P.Find("uid").GetComponent<UILabel>().text;
		var UID 	= Convert.ToInt32(UIDS);
		
		GUIWindowsCtrl.ShowUser(UID);
	}
	
	public void BT_ShowSojusz() {
		var O 		= UICamera.hoveredObject.transform;
		var P 		= O.parent;
		var UIDS    = P.Find("sid").GetComponent<UILabel>().text;
		var SID 	= Convert.ToInt32(UIDS);
		
		var gui     = GUIWindowsCtrl.getInstance();
		var func    = "Show";
		var data    = new ArrayList();
		data.Add(SID);
		gui.OnClickWinSojusz(func,data);
	}
}
