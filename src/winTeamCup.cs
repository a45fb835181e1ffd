/*
 * Displays a team cup: a left menu with an elimination entry plus one entry per group, optional
 * sub-tabs and paging, and either an elimination ranking or a group table with results. Open reads
 * round and group count, then tab, sub-tab, page and page count, then the data. The tab selects
 * elimination and the "Tabela" sub-tab selects the table. Grids are rebuilt and laid out on the
 * next Update, and the buttons send "TeamCup" requests through SEND.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text.RegularExpressions;

public class winTeamCup : WIN {

    public Transform GridMenu;
	public Transform RowPrefabMainMenu;
	
	public Transform TopMenu;
	public Transform NavigationPage;
	
	public Transform GridElimination;
	public Transform RowPrefabElimination;
	
	public Transform GridTabela;
	public Transform RowPrefabTabela;
	
	public Transform GridWyniki;
	public Transform RowPrefabWyniki;
	
	
	protected bool isAfterUpdateData = false;
	/// <summary>
	/// This menu state from the last Open is reused by the paging buttons, so they ask for the same
	/// tab and sub-tab.
	/// </summary>
	protected string TAB 	= string.Empty;
	protected string PTAB 	= string.Empty;
	protected int PAGE;
	protected int MAX_PAGE;
	protected ArrayList MENU;
	
	protected int aG; // aktualneGrupa
	protected int LiczbaGrup;
	
	public winTeamCup() {}
	
	public override void Open(ArrayList Da) {
		
		RowPrefabMainMenu.gameObject.SetActive(false);
		RowPrefabTabela.gameObject.SetActive(false);
		RowPrefabWyniki.gameObject.SetActive(false);
		RowPrefabElimination.gameObject.SetActive(false);
		
		var L = (ArrayList)Da[2];
		MENU  = (ArrayList)Da[3];
		var D = (ArrayList)Da[4];
		
		var Round 		=	(int)L[0];
		LiczbaGrup		= 	(int)L[1];
		
		ST("Round","{lng_Round} " + Round.ToString());
		
		TAB			= (string)MENU[0];
		PTAB		= (string)MENU[1];
		PAGE		= (int)   MENU[2];
		MAX_PAGE	= (int)   MENU[3];
		
		CleanGrid(GridMenu);
		
		// The loop runs LiczbaGrup+1 times: index 0 is the elimination entry and 1..LiczbaGrup are
		// groups. For example, 4 groups give Elimination plus groups 1 to 4, each with its value
		// in the val label.
		for(var i=0;i<=LiczbaGrup;++i) {
			var el  = (i>0) ? i.ToString() : "Elimination";
			var row = Add2Grid(GridMenu,RowPrefabMainMenu);
			var LBL = row.Find("Label").GetComponent<UILabel>();
            LBL.text = (i>0) ? "{lng_TeamGroup} " + el : "{lng_Elimination}";
			
			row.Find("val").GetComponent<UILabel>().text = el;

			var BTN = row.GetComponent<UIButton>();
			// The entry whose value equals TAB is disabled as the current one, and its index is
			// stored in aG.
			var IS_BTNENABLED = (el != TAB);
			
			SetButtonEnabled(BTN,IS_BTNENABLED);
			if (IS_BTNENABLED == false) {
				aG = i;
			}
		}
		
		// The sub-tab bar appears only when a sub-tab is set.
		bool IS_PTAB  		= (PTAB != "");
		TopMenu.gameObject.SetActive(IS_PTAB);
		
		// PAGE NAVIGATION
		var IS_NAVI = (MAX_PAGE > 1);
		NavigationPage.gameObject.SetActive(IS_NAVI);
		if (IS_NAVI) {
			bool PAGEDOWN   	= true;
			bool PAGEUP	    	= true;
			bool PAGEDOWNALL 	= true;
			bool PAGEUPALL   	= true;
		
			if (PAGE == 1) {
				PAGEUP   	= false;
				PAGEUPALL   = false;
			}
			if (PAGE == MAX_PAGE) {
				PAGEDOWN    = false;
				PAGEDOWNALL = false;
			}

			NavigationPage.Find("PageUpHome").GetComponent<UIButton>().isEnabled	= PAGEUPALL;
			NavigationPage.Find("PageUp").GetComponent<UIButton>().isEnabled 		= PAGEUP;
			NavigationPage.Find("PageDown").GetComponent<UIButton>().isEnabled		= PAGEDOWN;
			NavigationPage.Find("PageDownEnd").GetComponent<UIButton>().isEnabled	= PAGEDOWNALL;
		}
		
		CleanGrid(GridElimination);
		CleanGrid(GridTabela);
		CleanGrid(GridWyniki);
		
		var IS_TABELA 		= (TAB != "Elimination");
		var IS_ELIMINATION 	= (TAB == "Elimination");
		
		transform.Find("TabHeadTabela").gameObject.SetActive(IS_TABELA);
		transform.Find("TabHeadElimination").gameObject.SetActive(IS_ELIMINATION);
		
		var TeamID = Me.TeamID;
		
		// For elimination, D is the row list itself; for the Tabela sub-tab, D holds two lists,
		// table rows then results. Any other combination fills no grid.
		if (TAB == "Elimination") {
			ShowElimination(D,TeamID);
		}
		
		if (PTAB == "Tabela") {
			ShowTabela((ArrayList)D[0],TeamID);
			ShowWyniki((ArrayList)D[1],TeamID);
		}
		
		isAfterUpdateData = true;	
	}
	/// <summary>
	/// Table rows hold position, team id, name, points, wins, a flag sprite and a bool that colors
	/// the position green when true and red when false.
	/// </summary>
	private void ShowTabela(ArrayList D,int TeamID) {
		var L = D.Count;
		for(var i=0;i<L;++i) {
			
			var row = (ArrayList)D[i];

            var p		= (int) row[0];
			var tid		= (int) row[1];
			string n	= (string)row[2];
			int pkt		= (int) row[3];
			int win		= (int) row[4];
			string f	= (string)row[5];
			bool lvl	= (bool)row[6];
			
			var O = Add2Grid(GridTabela,RowPrefabTabela);
			
			STT(O,"tid",	tid.ToString());
			STT(O,"Pos", 	p.ToString() + ".");
			STT(O,"Nazwa",	n);
			STT(O,"Pkt",	pkt.ToString());
			STT(O,"Win",	win.ToString());

			var RJ = O.Find("PosChange").GetComponent<UISprite>();
			var SP = O.Find("Flag").GetComponent<UISprite>();
			
			// The flag is set only if the atlas has that sprite; otherwise the prefab's sprite
			// stays.
			if (SP.atlas.GetSprite(f) != null) {
				SP.spriteName = f;
			}
			// The trend arrow is always blank in this view.
			RJ.spriteName = "none";
			O.Find("Pos").GetComponent<UILabel>().color = (lvl == true) ? Color.green : Color.red;
			
			if (TeamID == tid) {
				O.Find("Tlo").GetComponent<UISprite>().color = Color.green;
				O.Find("Tlo").GetComponent<UISprite>().alpha = 0.5f;				
			}
		}
	}
	
	/// <summary>
	/// Result rows hold match id, start text, both team ids and names, both scores and a state. The
	/// scores are shown only when the state is 2; otherwise each side shows a dash.
	/// </summary>
	private void ShowWyniki(ArrayList D,int TeamID) {
		var L = D.Count;
		for(var i=0;i<L;++i) {
			
			var row = (ArrayList)D[i];

            var kuid	= (int)row[0];
			string dt	= (string)row[1];
			var tid1	= (int)row[2];
			var tid2	= (int)row[3];
			string n1	= (string)row[4];
			string n2	= (string)row[5];
			int w1		= (int) row[6];
			int w2		= (int) row[7];
			int p 		= (int) row[8];
			
			var O1 		= w1.ToString();
			var O2 		= w2.ToString();
			
			var O = Add2Grid(GridWyniki,RowPrefabWyniki);
			
			STT(O,"kuid",kuid.ToString());
			STT(O,"Start",dt);
			STT(O,"Strona1",n1);
			STT(O,"Strona2",n2);
			STT(O,"Pkt1",  (p==2) ? O1 : "-");
			STT(O,"Pkt2",  (p==2) ? O2 : "-");
			
			// A match is highlighted when the viewer's team is on either side.
			if (TeamID == tid1 || TeamID == tid2) {
				O.Find("Tlo").GetComponent<UISprite>().color = Color.green;
				O.Find("Tlo").GetComponent<UISprite>().alpha = 0.5f;				
			}
		}
	}
	/// <summary>
	/// Overwrites the round caption from Open. Rows hold position, team id, short name, name,
	/// points, user id and trend.
	/// </summary>
	private void ShowElimination(ArrayList D,int TeamID) {
		ST("Round","{lng_Elimination}");

		
		var L = D.Count;
		for(var i=0;i<L;++i) {
			
			var row = (ArrayList)D[i];

            var p		= (int) row[0];
			var tid		= (int) row[1];
			string s	= (string)row[2];
			string n	= (string)row[3];
			int pkt	    = (int) row[4];
			int uid		= (int) row[5];
			int tp	    = (int) row[6];
			
			var O = Add2Grid(GridElimination,RowPrefabElimination);
			
			STT(O,"tid",	tid.ToString());
			STT(O,"uid",	uid.ToString());
			STT(O,"Pos", 	p.ToString() + ".");
			STT(O,"Short",	s);
			STT(O,"Nazwa",	n);
			STT(O,"Pkt",	pkt.ToString());
			
			// Positions up to 128 are green and higher ones red, e.g. 128 is green and 129 is red.
			O.Find("Pos").GetComponent<UILabel>().color = (p<=128) ? Color.green : Color.red;

			var RJ = O.Find("PosChange").GetComponent<UISprite>();
			RJ.spriteName = "none";
			if (tp > 0) {
				RJ.spriteName = "arrowRank_up";
			}
			if (tp < 0) {
				RJ.spriteName = "arrowRank_down";
			}
			if (TeamID == tid) {
				O.Find("Tlo").GetComponent<UISprite>().color = Color.green;
				O.Find("Tlo").GetComponent<UISprite>().alpha = 0.5f;				
			}
		}
	}
	
	void Update () {
		if (isAfterUpdateData) {
			AfterUpdateData();
			isAfterUpdateData = false;
		}
	}
	
	/// <summary>
	/// Lays out all four grids and resets the left menu scroll once the new rows exist.
	/// </summary>
	public void AfterUpdateData() {
		UIGrid G 	= GridMenu.GetComponent<UIGrid>();      
		G.Reposition();

		G   		= GridElimination.GetComponent<UIGrid>();      
		G.Reposition();
		
		G 			= GridTabela.GetComponent<UIGrid>();      
		G.Reposition();

		G 			= GridWyniki.GetComponent<UIGrid>();      
		G.Reposition();
		
		var SV		= transform.Find("LeftMenuScrollView").GetComponent<UIScrollView>();
		SV.ResetPosition();
	}
	
	/// <summary>
	/// A menu entry sends its val text as the new tab, with an empty sub-tab and page 0.
	/// </summary>
	public void BT_MAIN_MENU() {
		var O  = UICamera.hoveredObject.transform;
		var vc = O.Find("val").GetComponent<UILabel>().text;

		SEND(vc,string.Empty,0);
	}

	/// <summary>
	/// The sub-tab is the hovered button's name without "BT_"; the tab stays the same and the page
	/// resets to 0.
	/// </summary>
	public void BT_KAT() {
		var BTNAME		= UICamera.hoveredObject.transform.name;
		var KAT		 	= Regex.Replace(BTNAME,"BT_",string.Empty);

		SEND(TAB,KAT,0);
	}
	
	public void SEND(string t, string pt, int p) {
		var Data = new ArrayList();
		Data.Add("TeamCup");
		Data.Add(t);
		Data.Add(pt);
		Data.Add(p);
		Send(Data);
	}
	
	
	
	
	
	
	public void PageUpHome() {
		SEND(TAB,PTAB,1);
	}
	
	public void PageUp() {
		SEND(TAB,PTAB,PAGE-1);
	}
	public void PageMe() {
		SEND(TAB,PTAB,0)
;	}
	public void PageDown() {
		SEND(TAB,PTAB,PAGE+1);
	}
	public void PageDownEnd() {
		SEND(TAB,PTAB,MAX_PAGE);
	}
	
	/// <summary>
	/// Reads the uid label of the button's row, which only elimination rows carry.
	/// </summary>
	public void BT_ShowMsg() {
		var O 		= UICamera.hoveredObject.transform;
		var P 		= O.parent;
		
		var UIDS    = P.Find("uid").GetComponent<UILabel>().text;
		var UID 	= Convert.ToInt32(UIDS);
		
		Debug.Log("uid:"+UID);
		
		var gui     = GUIWindowsCtrl.getInstance();
		var func    = "Msg";
		var data    = new ArrayList();
		data.Add(UID);
		gui.OnClickWinMailBox(func,data);
	}
	
	/// <summary>
	/// Reads the tid label, which both table and elimination rows carry.
	/// </summary>
	public void BT_ShowTeam() {
		var O 		= UICamera.hoveredObject.transform;
		var P 		= O.parent;
		
		var TIDS    = P.Find("tid").GetComponent<UILabel>().text;
		var TID 	= Convert.ToInt32(TIDS);
		
		var gui     = GUIWindowsCtrl.getInstance();
		var func    = "Show";
		var data    = new ArrayList();
		data.Add(TID);
		gui.OnClickWinTeam(func,data);
	}

}
