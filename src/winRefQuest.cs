/*
 * Shows either a quest list or a paged referral list, chosen by the menu name that Open reads with
 * the referral link from the incoming data. Open shows the matching child panel and fills one
 * grid. It sets a flag so the next Update repositions both grids once. The button handlers build
 * RefQuest, menu, page requests for Send. The page handlers rely on PAGE and MAX_PAGE from the
 * last Refs call and on MENU from the last Open. Other handlers copy the link to the clipboard or
 * open a mail window for the id stored in a referral row.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text.RegularExpressions;

public class winRefQuest : WIN {
	
	// grids
	public Transform GridQuests;
	/// <summary>
	/// Row templates are hidden in Open; only their clones are shown in the grids.
	/// </summary>
	public Transform RowPrefabQuests;
	
	public Transform GridRefs;
	public Transform RowPrefabRefs;
	
	// navigation
	public Transform NavigationPage;
	
	// flags
	protected bool isAfterUpdateData = false;
	
	/// <summary>
	/// Current and last page as received in the last Refs call; the page buttons send values
	/// derived from them.
	/// </summary>
	protected int PAGE = 0;
	protected int MAX_PAGE = 0;
	
	/// <summary>
	/// Name of the shown panel; it is both the child looked up in Open and the menu sent back by
	/// the page handlers.
	/// </summary>
	protected string MENU;
	
	
	// constructor
	public winRefQuest(){
		
	}
	
	// OVERRIDE 
	public override void Open(ArrayList Da) {
		
		RowPrefabQuests.gameObject.SetActive(false);
		RowPrefabRefs.gameObject.SetActive(false);
		
		ArrayList L = (ArrayList)Da[2];
		
		MENU = (string)L[0];
		
		// Both panels are hidden first so only the one named by MENU stays visible; a MENU that is
		// not a child name makes Find return null and the next line throw.
		winGO.transform.Find("Quests").gameObject.SetActive(false);
		winGO.transform.Find("Refs").gameObject.SetActive(false);
		
		winGO.transform.Find(MENU).gameObject.SetActive(true);
		
		string RefLink = (string)L[1];
		
		winGO.transform.Find("RefLink").GetComponent<UILabel>().text = RefLink;
		
		// L[2] and L[3] mean different things per menu: progress values and quest rows for Quests,
		// page pair and referral rows for Refs; any other MENU fills no grid.
		if( MENU == "Quests" ){
			ArrayList Q = (ArrayList)L[2];
			ArrayList DataList = (ArrayList)L[3];
			
			Quests(Q,DataList);
			
		}
		else if( MENU == "Refs" ){
			ArrayList P = (ArrayList)L[2];
			ArrayList DataList = (ArrayList)L[3];
			
			Refs(P,DataList);
		} 
		
		// flags
		isAfterUpdateData = true;
	}
	
	/// <summary>
	/// Runs the grid layout once per Open, on the first frame after it, then clears the flag.
	/// </summary>
	void Update(){
		if( isAfterUpdateData == true){
			AfterUpdateData();
			isAfterUpdateData = false;
		}
	}
	public void Quests(ArrayList Q, ArrayList AL){
		
		int iq_good = (int)Q[0]; // questow wykonanych
		int iq_total = (int)Q[2]; // wszystkich questow
		// iq_curr and iq_total feed only the progress bar of the row whose index equals iq_good.
		int iq_curr = (int)Q[1];
		
		int NEW_ELEMENTS = AL.Count;
		
		// czy w grid sa dzieci, czyszczenie grid
		CleanGrid(GridQuests);
		
		// Row index i is compared with iq_good: equal shows the bar, greater shows Disabled,
		// smaller shows neither; with iq_good 2, rows 0 and 1 are plain, row 2 has the bar and
		// rows 3 onward are disabled.
		for (int i = 0; i < NEW_ELEMENTS; i++) 
		{
			ArrayList DataQuest = (ArrayList)AL[i];
			
			int i_quest = (int)DataQuest[0];
			ArrayList Reward = (ArrayList)DataQuest[1];
			
			Transform Add = Add2Grid(GridQuests,RowPrefabQuests);
			
			STT(Add,"Val",i_quest.ToString());
			
			// Reward children are enabled only in these two branches, so a reward kind other than
			// KasaTokeny or Avatar leaves the row without one.
			string Class = (string)Reward[0];
			if( Class == "KasaTokeny" ){
				int Kasa = (int)Reward[1];
				int Tokeny = (int)Reward[2];
				
				// N0 groups digits without decimals per the current culture, e.g. 12500 as 12,500,
				// followed by a braced placeholder.
				STT(Add,"Kasa",Kasa.ToString("N0")+" {Kasa}");
				STT(Add,"Tokeny",Tokeny.ToString("N0")+" {Tokeny}");
				
				Add.Find("Kasa").gameObject.SetActive(true);
				Add.Find("Tokeny").gameObject.SetActive(true);
			}
			 
			if( Class == "Avatar" ){
				
				UITexture Texture = Add.Find("Avatar").GetComponent<UITexture>();
				
				string AvatarName = "Avatar"+(string)Reward[1];
				
				Texture2D newImage = AssetsCtrl.get<Texture2D>("avatars",AvatarName);
				
				// The avatar is shown only when both the texture child and the loaded asset exist;
				// otherwise the child keeps its prefab state.
				if( Texture != null && newImage != null ){
					
					Texture.mainTexture = newImage;
					
					Texture.gameObject.SetActive(true);
				}
				
			}
			
			Transform Progress = Add.Find("Progress"); // progressbar
			if( iq_good == i ){
				// Both operands are cast to float so the ratio is fractional: 3 of 10 gives 0.3
				// and the label 3/10.
				Progress.GetComponent<UIProgressBar>().value = (float)iq_curr/(float)iq_total;
				Progress.Find("txt").GetComponent<UILabel>().text = iq_curr.ToString() + "/" + iq_total.ToString();
			} else {
				Progress.gameObject.SetActive(false);
			}
			
			
			if( iq_good < i ){
				Add.Find("Disabled").gameObject.SetActive(true);
			}
			 
		}
	}
	
	public void Refs(ArrayList P, ArrayList AL){
		
		PAGE = (int)P[0];
		MAX_PAGE = (int)P[1];
		
		bool Page_Up = true;
		bool Page_Last = true;
		
		bool Page_First = true;
		bool Page_Down = true;
		
		// Pages count from 1: page 1 turns off first and previous, the last page turns off next
		// and last, and a single page turns off all four.
		if( PAGE == 1 ){
			// pierwszy
			Page_Up = false;
			Page_First = false;
		}
		 
		if( PAGE== MAX_PAGE ){
			// ostatni
			Page_Last = false;
			Page_Down = false;
		}
		
		NavigationPage.Find("PageUpHome").GetComponent<UIButton>().isEnabled = Page_First;
		// PageUp goes to a lower page number and PageDown to a higher one, matching the handlers
		// below.
		NavigationPage.Find("PageUp").GetComponent<UIButton>().isEnabled = Page_Up;
		NavigationPage.Find("PageDown").GetComponent<UIButton>().isEnabled = Page_Down;
		NavigationPage.Find("PageDownEnd").GetComponent<UIButton>().isEnabled = Page_Last;
		
		int NEW_ELEMENTS = AL.Count;
		
		// czy w grid sa dzieci, czyszczenie grid
		CleanGrid(GridRefs);
		
		for (int i = 0; i < NEW_ELEMENTS; i++) 
		{
			ArrayList Item = (ArrayList)AL[i];
			
			// Each referral row holds position, user id, nick, level and a text value at indices 0
			// to 4.
			int Pos = (int)Item[0];
			int Uid = (int)Item[1];
			string Nick = (string)Item[2];
			int Lvl = (int)Item[3];
			string Data = (string)Item[4];
			
			
			Transform Add = Add2Grid(GridRefs,RowPrefabRefs);
			
			STT(Add,"Pos",Pos.ToString()+".");
			// BT_ShowMsg reads this label back and parses it, so it must hold the plain number.
			STT(Add,"uid",Uid.ToString());
			STT(Add,"Nick",Nick);
			STT(Add,"Lvl",Lvl.ToString());
			STT(Add,"Data",Data);
			
		}
		
	}
	// AFTER
	public void AfterUpdateData(){
			
			// Both grids are repositioned whichever panel was filled.
			UIGrid G = GridQuests.GetComponent<UIGrid>();
			G.Reposition();
			
			G = GridRefs.GetComponent<UIGrid>();
			G.Reposition();
		
	}
	
	public void BT_KAT(){
		// Every bt in the hovered button's name is removed, so btRefs becomes Refs, and that menu
		// is requested at page 1.
		string Who = UICamera.hoveredObject.transform.name;
		
		string NewMENU = Regex.Replace(Who, "bt", string.Empty);
		
		SEND(NewMENU, 1);
	}
	
	public void SEND(string m, int p){
		ArrayList L = new ArrayList();
		// Requests are the list RefQuest, menu, page; PageMe sends page 0.
		L.Add("RefQuest");
		L.Add(m);
		L.Add(p);
		Send(L,true);
	}
	
	public void PageUpHome(){
		// wysyla requesta do pagu 1
		SEND(MENU, 1);
	}
	public void PageUp(){
		// idzie pagie wyzej
		SEND(MENU, PAGE - 1);
	}
	public void PageMe(){
		// odswieza pag ktory jest
		SEND(MENU, 0);
	}
	public void PageDown(){
		// zwieksza pag o 1
		SEND(MENU, PAGE + 1);
	}
	public void PageDownEnd(){
		// idzie do ostatniego paga
		SEND(MENU, MAX_PAGE);
	}
	 
	
	
	public void BT_ShowMsg(){
		// The clicked button must be a direct child of the referral row, whose uid child holds the
		// id; Convert.ToInt32 throws FormatException on non-numeric text.
		Transform Who = UICamera.hoveredObject.transform;
		
		Transform Item = Who.parent;
		
		string cUid = Item.Find("uid").GetComponent<UILabel>().text;
		int Uid = Convert.ToInt32(cUid);
		
		GUIWindowsCtrl GWC = GUIWindowsCtrl.getInstance();
		
		string action = "Msg";
		ArrayList L = new ArrayList();
		L.Add(Uid);
		
		// The mail window gets action Msg and a list holding only the uid.
		GWC.OnClickWinMailBox(action,L);
	}
	
	public void BT_COPY_URL(){
		// Copies the link text that Open put into the RefLink label.
		NGUITools.clipboard = winGO.transform.Find("RefLink").GetComponent<UILabel>().text;;
	}
}
