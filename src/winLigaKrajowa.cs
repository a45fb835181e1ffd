/*
 * Shows a league screen built with NGUI. Open unpacks a server payload into the category menu, the
 * BT_GR1 and BT_GR2 buttons, the paging bar and the result grids that TAB and PTAB select, then
 * sets a flag so the next Update repositions every grid. The current selection is held in GR, TAB,
 * PTAB, PAGE and MAX_PAGE, all read from the payload's menu list. Every button handler changes one
 * part of that selection and passes it back through SEND to the inherited Send, so the handlers
 * rely on the values stored by the latest Open.
 */
using System.Collections;
using System;
using UnityEngine;
using System.Text.RegularExpressions;
public class winLigaKrajowa : WIN
{
	public Transform GridMenu;
	public Transform RowPrefabMainMenu;
	public Transform TopMenu;
	public Transform NavigationPage;
	/// <summary>
	/// Set at the end of Open and cleared by Update after one AfterUpdateData call, so the grid
	/// layout runs on the frame after the rows are built.
	/// </summary>
	protected bool isAfterUpdateData = false;
	
	
		
	public Transform GridElimination;
	public Transform RowPrefabElimination;
	protected int PAGE = 0;	
	protected int MAX_PAGE = 0;	
		
	public Transform GridTabela;
	public Transform RowPrefabTabela;
	
	public Transform GridWyniki;
	public Transform RowPrefabWyniki;
	
	public Transform GridTheBest;
	public Transform RowPrefabTheBest;
	
	/// <summary>
	/// Menu state list from the payload: index 0 is GR, 1 TAB, 2 PTAB, 3 the current page and 4 the
	/// page count.
	/// </summary>
	protected ArrayList MENU;	
	protected string GR = string.Empty;
	protected string TAB = string.Empty;
	protected string PTAB = string.Empty;
	
	
	
	
	/// <summary>
	/// Expects Da[2] to be a list of category strings, Da[3] the menu state list and Da[4] the rows
	/// for the selected grid; a wrong type at any of these indices throws InvalidCastException at
	/// the cast.
	/// </summary>
	public override void Open(ArrayList Da)
	{
		// The row templates are deactivated first so that only the rows added from them show in
		// the grids.
		RowPrefabMainMenu.gameObject.SetActive(false);
		RowPrefabElimination.gameObject.SetActive(false);
		RowPrefabTabela.gameObject.SetActive(false);
		RowPrefabWyniki.gameObject.SetActive(false);
		RowPrefabTheBest.gameObject.SetActive(false);
		
		ArrayList D 	= (ArrayList) Da[ 2 ]; 
		MENU 	= (ArrayList) Da[ 3 ];
		ArrayList Data 	= (ArrayList) Da[ 4 ];// LigaKrajowaLangDB
		
		GR = (string) MENU[ 0 ];
		TAB = (string) MENU[ 1 ];
		PTAB = (string) MENU[ 2 ];
		PAGE = (int) MENU[ 3 ];
		MAX_PAGE = (int) MENU[ 4 ];
		#region Kategorie
		// ustawianie kategorii
		CleanGrid(GridMenu);
		// czyszczenie tablicy
		
		for (int i= 0, c = D.Count; i<c; i++)
		{		
			string L = (string) D[i]; 
			Transform Row = Add2Grid(GridMenu, RowPrefabMainMenu);
			UILabel Label = Row.Find("Label").GetComponent<UILabel>();
			
			// The visible label gets a key built from the category, for example Elimination gives
			// {lng_CountryLeagueElimination}; the val label keeps the raw category for
			// BT_MAIN_MENU to read back.
			Label.text =  "{lng_CountryLeague" + L + "}";	
			Row.Find("val").GetComponent<UILabel>().text = L; // ustawianie wartości dla identyfikatoa otweirania tej strony
			UIButton Bt = Row.GetComponent<UIButton>();
			// The button for the tab already open is disabled, so clicking it cannot resend the
			// same tab.
			bool val = (L != TAB);
			SetButtonEnabled(Bt,  val);
		}
		// ustawianie grup
		for (int i= 1; i<=2; i++)
		{	
			// Buttons are looked up by name under winGO, and the one whose number equals GR is
			// disabled, for example GR "2" disables BT_GR2 and leaves BT_GR1 enabled.
			string BT = "BT_GR" +i;
			bool val = (i.ToString() != GR);
			SetButtonEnabled(winGO.transform.Find(BT).GetComponent<UIButton>(), val);
		}
		// przełączanie Elimination na Tabela itd.
		bool actTop = (PTAB != string.Empty);
		TopMenu.gameObject.SetActive(actTop); 
		// ustawianie stron przewijania
		bool actNavigatioPage = (MAX_PAGE>1); 
		NavigationPage.gameObject.SetActive(actNavigatioPage); // ukrywa strony 
		if (actNavigatioPage)
		{
			// custom naviagation 
			bool pageUp = true;
			bool pageDown = true;
			bool pageUpHome = true;
			bool pageDownEnd = true;
			// On page 1 both upward buttons are off and on the last page both downward ones are,
			// so PAGE 1 with MAX_PAGE 4 leaves only PageDown and PageDownEnd enabled; with
			// MAX_PAGE 1 or less the whole bar is hidden.
			if (PAGE == 1) { pageUp = false; pageUpHome = false; }
			if (PAGE == MAX_PAGE) { pageDown = false; pageDownEnd = false; }
			
			NavigationPage.Find("PageUpHome").GetComponent<UIButton>().isEnabled = pageUpHome;
			NavigationPage.Find("PageUp").GetComponent<UIButton>().isEnabled = pageUp;
			NavigationPage.Find("PageDown").GetComponent<UIButton>().isEnabled = pageDown;
			NavigationPage.Find("PageDownEnd").GetComponent<UIButton>().isEnabled = pageDownEnd;
		}
		#endregion		
		
		
		#region Zawartosc
		// czyszczenie tablic
		CleanGrid(GridElimination);
		CleanGrid(GridTabela);
		CleanGrid(GridWyniki);
		CleanGrid(GridTheBest);
		
		// Each content check below is independent, so a single Open can fill the Elimination grid
		// and a sub-tab grid from the same Data list.
		bool ActTabHeadElimination = (TAB == "Elimination");
		transform.Find("TabHeadElimination").gameObject.SetActive(ActTabHeadElimination);
		
		if (TAB == "Elimination") ShowElimination (Data, Me.KrajID);
		if (PTAB == "Tabela") ShowTabela (Data, Me.KrajID);
		if (PTAB == "Wyniki") ShowWyniki (Data, Me.KrajID);		
		if (PTAB == "TheBest") ShowTheBest (Data);
		#endregion
		isAfterUpdateData = true;
	}
	
	
	
	
	
	
		/// <summary>
		/// Each row is a list of position, id, name, flag sprite name, points and change, in that
		/// order; the row whose id equals KrajID gets a half-transparent green background.
		/// </summary>
		private void ShowElimination(ArrayList D, int KrajID)
		{
			
			for (int i = 0, c = D.Count; i<c; i++)
			{
			ArrayList Row = (ArrayList) D[i];
			int Pos 		= (int) Row[ 0 ];			
			int id 			= (int) Row[ 1 ];
			string Short 	= (string) Row[ 3 ];
			string Nazwa 	= (string) Row[ 2 ];			
			int Pkt			= (int) Row[ 4 ];			
			int Change 		= (int) Row[ 5 ];			
			
			
			Transform Rw = Add2Grid(GridElimination, RowPrefabElimination);
			
			STT(Rw, "idc", id.ToString());
			STT(Rw, "Pos", Pos.ToString() + ".");			
			STT(Rw, "Nazwa", Nazwa);			
			STT(Rw, "Pkt", Pkt.ToString());
			UISprite PosChange = Rw.Find("PosChange").GetComponent<UISprite>();
			UISprite Flag = Rw.Find("Flag").GetComponent<UISprite>();
			
			// The flag changes only when the atlas has a sprite named Short; otherwise the
			// template's sprite stays.
			if ( Flag.atlas.GetSprite(Short) != null ) Flag.spriteName = Short;
			
			PosChange.spriteName = "none";
			if (Change > 0) PosChange.spriteName = "arrowRank_up";
			else if(Change < 0) PosChange.spriteName = "arrowRank_down";			
			if (KrajID == id) { Rw.Find("Tlo").GetComponent<UISprite>().color = Color.green; Rw.Find("Tlo").GetComponent<UISprite>().alpha = 0.5f; }
			
			}
		}
		
		/// <summary>
		/// Same row layout as ShowElimination, except that index 5 holds wins; PosChange always
		/// stays none here.
		/// </summary>
		private void ShowTabela(ArrayList D, int KrajID)
		{
			
			for (int i = 0, c = D.Count; i<c; i++)
			{
			ArrayList Row = (ArrayList) D[i];
			int Pos 		= (int) Row[ 0 ];			
			int id 			= (int) Row[ 1 ];
			string Short 	= (string) Row[ 3 ];
			string Nazwa 	= (string) Row[ 2 ];			
			int Pkt			= (int) Row[ 4 ];	
			int Wins		= (int) Row[ 5 ];	
			
			
			Transform Rw = Add2Grid(GridTabela, RowPrefabTabela);
			
			STT(Rw, "idc", id.ToString());
			STT(Rw, "Pos", Pos.ToString() + ".");			
			STT(Rw, "Nazwa", Nazwa);			
			STT(Rw, "Pkt", Pkt.ToString());
			STT(Rw, "Win", Wins.ToString());			
			UISprite PosChange = Rw.Find("PosChange").GetComponent<UISprite>();
			UISprite Flag = Rw.Find("Flag").GetComponent<UISprite>();
			
			if ( Flag.atlas.GetSprite(Short) != null ) Flag.spriteName = Short;
				
			PosChange.spriteName = "none";
			
			// zaznaczenie swojogo kraju
			if (KrajID == id) { Rw.Find("Tlo").GetComponent<UISprite>().color = Color.blue; Rw.Find("Tlo").GetComponent<UISprite>().alpha = 0.5f; }
			// These colours overwrite one another in order: blue for KrajID, then green for
			// positions 1 and 2 unless TAB is "1", then red from position 7, so the player's own
			// country in position 1 under TAB "2" ends up green.
			if (Pos <= 2 && TAB != "1") { Rw.Find("Tlo").GetComponent<UISprite>().color = Color.green; Rw.Find("Tlo").GetComponent<UISprite>().alpha = 0.5f; }
			if (Pos >= 7) { Rw.Find("Tlo").GetComponent<UISprite>().color = Color.red; Rw.Find("Tlo").GetComponent<UISprite>().alpha = 0.5f; }
			}
		}
		
		
		/// <summary>
		/// Each row holds kuid, start text, two side ids, two side names, two scores and Calc; a
		/// match is shown green when either side id equals KrajID.
		/// </summary>
		private void ShowWyniki(ArrayList D, int KrajID)
		{
			
			
			
			for (int i = 0, c = D.Count; i<c; i++)
			{
			ArrayList Row = (ArrayList) D[i];
			int kuid 		= (int) Row[ 0 ];			
			string Start 	= (string) Row[ 1 ];
			int side1ID	= (int) Row[ 2 ];
			int side2ID	= (int) Row[ 3 ];
			string Strona1 	= (string) Row[ 4 ];			
			string Strona2	= (string) Row[ 5 ];			
			int Pkt1		= (int) Row[ 6 ];			
			int Pkt2		= (int) Row[ 7 ];			
			int Calc		= (int) Row[ 8 ];			
			
			// Scores appear only when Calc is 2; for any other value both score labels show a
			// dash.
			string P1 = (Calc == 2) ? Pkt1.ToString() : "-";
			string P2 = (Calc == 2) ? Pkt2.ToString() : "-";
			
			Transform Rw = Add2Grid(GridWyniki, RowPrefabWyniki);
			
			STT(Rw, "kuid", kuid.ToString());
			STT(Rw, "Start", Start);			
			STT(Rw, "Strona1", Strona1);			
			STT(Rw, "Strona2", Strona2);
			STT(Rw, "Pkt1", P1);
			STT(Rw, "Pkt2", P2);
			
			// zaznaczanie swojego kraju
			if (KrajID == side1ID || KrajID == side2ID) { Rw.Find("Tlo").GetComponent<UISprite>().color = Color.green; Rw.Find("Tlo").GetComponent<UISprite>().alpha = 0.5f; }
			}
			
			
		}
		
		
		
		private void ShowTheBest(ArrayList D)
		{
			for (int i = 0, c = D.Count; i<c; i++)
			{
			ArrayList Row = (ArrayList) D[i];
			int Pos 		= (int) Row[ 0 ];			
			int uid 		= (int) Row[ 1 ];
			string Nick 	= (string) Row[ 2 ];
			string Klub 	= (string) Row[ 3 ];
			string Flag 	= (string) Row[ 4 ];			
			int Pkt			= (int) Row[ 5 ];			
			int OPos		= (int) Row[ 6 ];	
			
			// The old position minus the new one: moving from 5 to 3 gives 2 and the up arrow, and
			// OPos 0 counts as having no earlier position, so no arrow is shown.
			int Change = (OPos == 0 || OPos == Pos) ? 0 : OPos - Pos;
			
			Transform Rw = Add2Grid(GridTheBest, RowPrefabTheBest);
			
			STT(Rw, "uid", uid);
			STT(Rw, "Pos",  Pos + ".");			
			STT(Rw, "Nick", Nick);			
			STT(Rw, "Klub", Klub);			
			STT(Rw, "Pkt", Pkt);	
			
			UISprite PosChange = Rw.Find("PosChange").GetComponent<UISprite>();
			PosChange.spriteName = "none";
			if (Change > 0) PosChange.spriteName = "arrowRank_up";
			else if(Change < 0) PosChange.spriteName = "arrowRank_down";
			
			// The sprite name is assigned without the atlas check that ShowElimination uses.
			Rw.Find("Flag").GetComponent<UISprite>().spriteName = Flag;
			
			if (Me.UID == uid)
			{
				UISprite Tlo = Rw.Find("Tlo").GetComponent<UISprite>();
				Tlo.color = Color.green; Tlo.alpha = 0.5f;
			}
			}
		}
		
		
		/// <summary>
		/// Runs AfterUpdateData once after each Open, then clears the flag so later frames do
		/// nothing.
		/// </summary>
		private void Update()
		{
			if (isAfterUpdateData)
			{
				AfterUpdateData();
				isAfterUpdateData=false;
			}
		}
		
		/// <summary>
		/// Repositions all five grids, including those Open left empty.
		/// </summary>
		public void AfterUpdateData()
		{
			UIGrid Grid1 = GridMenu.GetComponent<UIGrid>();
			Grid1.Reposition();
			
			Grid1 = GridElimination.GetComponent<UIGrid>();
			Grid1.Reposition();
			
			Grid1 = GridTabela.GetComponent<UIGrid>();
			Grid1.Reposition();
			
			Grid1 = GridWyniki.GetComponent<UIGrid>();
			Grid1.Reposition();
			
			Grid1 = GridTheBest.GetComponent<UIGrid>();
			Grid1.Reposition();
		}
	
	

	
	
	
	
	//Kategorie i podkotegorie
	public void BT_GR_MENU()
	{
		// Reads the val label from the object under the pointer, so the hovered object needs a
		// child val with a UILabel; the value is sent as gr with tab and sub-tab cleared and page
		// 0.
		Transform Bt = UICamera.hoveredObject.transform; 	
		string val = Bt.Find("val").GetComponent<UILabel>().text;
		SEND(val, string.Empty, string.Empty, 0);
	}
	
	public void BT_MAIN_MENU()
	{
		Transform Bt = UICamera.hoveredObject.transform; 	
		string val = Bt.Find("val").GetComponent<UILabel>().text;		
		// Keeps GR, sends the clicked category as the tab and clears the sub-tab.
		SEND(GR, val, string.Empty, 0);
	}
	
	// wersja alternatywna , punkty 
	public void BT_KAT()
	{
		string Name = UICamera.hoveredObject.transform.name;
		// Every BT_ is removed from the clicked object's name, so BT_Tabela sends Tabela, one of
		// the PTAB values Open checks.
		string val = Regex.Replace(Name, "BT_", string.Empty);
		
		SEND(GR, TAB, val, 0);
	}
	
	/// <summary>
	/// Request order: the LigaKrajowa tag, then gr, tab, sub-tab and the page as an int, handed to
	/// Send with true.
	/// </summary>
	public void SEND(string gr, string t, string pt, int p)
	{
		ArrayList D = new ArrayList();
		D.Add("LigaKrajowa");
		D.Add(gr);
		D.Add(t);
		D.Add(pt);
		D.Add(p);		
		Send(D, true);
	}	
	
	/// <summary>
	/// Paging resends the current GR, TAB and PTAB with page 1, PAGE-1, PAGE+1 or MAX_PAGE; PageMe
	/// sends 0 instead of a page number.
	/// </summary>
	public void PageUpHome() {	SEND(GR, TAB, PTAB, 1); }
	public void PageUp()     { SEND(GR, TAB, PTAB, PAGE-1); }	
	public void PageMe()     { SEND(GR, TAB, PTAB, 0); }	
	public void PageDown()   { SEND(GR, TAB, PTAB, PAGE+1); }
	public void PageDownEnd(){ SEND(GR, TAB, PTAB, MAX_PAGE); }
	
	public void BT_ShowMsg()
	{
		Transform Bt = UICamera.hoveredObject.transform;
		// The uid label is on the button's parent row and is written by ShowTheBest;
		// Convert.ToInt32 throws if its text is not a number, and the id goes to the Msg window in
		// a one-item list.
		Transform Row = Bt.parent;    
		string val = Row.Find("uid").GetComponent<UILabel>().text;
		int uid = Convert.ToInt32(val);
		Debug.Log("uid:"+uid);
		GUIWindowsCtrl Wcl= GUIWindowsCtrl.getInstance();
		string window = "Msg";
		ArrayList data = new ArrayList();
		data.Add(uid);
		Wcl.OnClickWinMailBox(window , data);
	}
}
