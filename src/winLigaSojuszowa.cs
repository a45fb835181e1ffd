/*
 * Shows a league screen built with NGUI. Open unpacks a payload into a menu of one Elimination tab
 * followed by LICZBA_LIG numbered tabs, the paging bar and the grids that TAB and PTAB select,
 * then flags the next Update to reposition the grids and scroll the menu to the open tab. TAB,
 * PTAB, PAGE and MAX_PAGE hold the current selection, and each button handler sends them back
 * through SEND, changed by the click. WCHODZI and WYPADA come from the same payload and set how
 * many table rows are coloured green at the top and red at the bottom.
 */
using System.Collections;
using System;
using UnityEngine;
using System.Text.RegularExpressions;
public class winLigaSojuszowa : WIN
{
	public Transform GridMenu;
	public Transform RowPrefabMainMenu;
	public Transform TopMenu;
	public Transform NavigationPage;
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
	
	protected ArrayList MENU;	
	protected string TAB = string.Empty;
	protected string PTAB = string.Empty;
	
	/// <summary>
	/// Open overwrites the inspector value from D[0]; it sets the number of numbered tabs and
	/// divides the scroll position in AfterUpdateData.
	/// </summary>
	public int LICZBA_LIG = 10;	
	public int WCHODZI;
	public int WYPADA;
	
	/// <summary>
	/// Index of the tab that matches TAB, 0 for Elimination; Open sets it only when a tab matches,
	/// otherwise it keeps the value from the previous Open.
	/// </summary>
	protected int aG = 0;
	
	/// <summary>
	/// Expects Da[2] to hold three ints (LICZBA_LIG, WCHODZI, WYPADA), Da[3] the state TAB, PTAB,
	/// PAGE and MAX_PAGE, and Da[4] the rows for the selected grid; a wrong type throws
	/// InvalidCastException at the cast.
	/// </summary>
	public override void Open(ArrayList Da)
	{
		RowPrefabMainMenu.gameObject.SetActive(false);
		RowPrefabElimination.gameObject.SetActive(false);
		RowPrefabTabela.gameObject.SetActive(false);
		RowPrefabWyniki.gameObject.SetActive(false);
		RowPrefabTheBest.gameObject.SetActive(false);
		
		ArrayList D 	= (ArrayList) Da[ 2 ]; 
		MENU 	= (ArrayList) Da[ 3 ];
		ArrayList Data 	= (ArrayList) Da[ 4 ];// LigaSojLangDB
		
		TAB 	= (string) MENU[ 0 ];
		PTAB 	= (string) MENU[ 1 ];
		PAGE 	= (int) MENU[ 2 ];
		MAX_PAGE= (int) MENU[ 3 ];
				
		LICZBA_LIG 	= (int) D [ 0 ];
		WCHODZI = (int) D [ 1 ];
		WYPADA = (int) D [ 2 ];
		#region Kategorie
		// ustawianie kategorii
		CleanGrid(GridMenu);
		// czyszczenie tablicy
		
		for (int i= 0; i <= LICZBA_LIG; i++)
		{		
			// The loop builds LICZBA_LIG + 1 tabs, Elimination at index 0 and then 1 to
			// LICZBA_LIG, so a value of 10 gives 11 buttons; each val label keeps the raw value
			// for BT_MAIN_MENU.
			string Label 	= (i > 0) ? i.ToString() : "Elimination";
			Transform Tab 	= Add2Grid(GridMenu, RowPrefabMainMenu);			
			
			UILabel NameLabel = Tab.Find("Label").GetComponent<UILabel>();
			NameLabel.text = (i > 0) ? "{lng_League} " + Label :  "{lng_Elimination}";	
			
			Tab.Find("val").GetComponent<UILabel>().text = Label; // ustawianie wartości dla identyfikatoa otweirania tej strony
			
			UIButton Bt = Tab.GetComponent<UIButton>();
			bool val = (Label != TAB);
			SetButtonEnabled(Bt,  val);
			// The index of the disabled tab is kept for the scroll bar in AfterUpdateData.
			if (val == false) aG = i;
		}
		
		// przełączanie Elimination na Tabela itd.
		bool actTop = (PTAB != string.Empty);
		TopMenu.gameObject.SetActive(actTop); 
		// ustawianie stron przewijania
		bool actNavigatioPage = (MAX_PAGE > 1); 
		NavigationPage.gameObject.SetActive(actNavigatioPage); // ukrywa strony 
		if (actNavigatioPage)
		{
			// custom naviagation 
			bool pageUp = true;
			bool pageDown = true;
			bool pageUpHome = true;
			bool pageDownEnd = true;
			// PAGE 1 turns off both upward buttons and the last page turns off both downward ones,
			// so PAGE 1 with MAX_PAGE 3 leaves only PageDown and PageDownEnd enabled.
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
		
		bool ActTabHeadElimination = (TAB == "Elimination");
		transform.Find("TabHeadElimination").gameObject.SetActive(ActTabHeadElimination);
		
		// The content checks are independent; rows for the player's own side are matched against
		// Me.SojID.
		if (TAB == "Elimination") ShowElimination (Data, Me.SojID);
		if (PTAB == "Tabela") ShowTabela (Data, Me.SojID);
		if (PTAB == "Wyniki") ShowWyniki (Data, Me.SojID);		
		if (PTAB == "TheBest") ShowTheBest (Data);
		#endregion
		
		isAfterUpdateData = true;
	}
	
	
	
	
	
	
		/// <summary>
		/// The row layout differs from ShowTabela: position, id, short text, name, points, uid and
		/// change; the sid and uid labels are written so that BT_ShowSojusz and BT_ShowMsg can read
		/// them back from the row.
		/// </summary>
		private void ShowElimination(ArrayList D, int SojID)
		{
			
			for (int i = 0, c = D.Count; i<c; i++)
			{
			ArrayList Row = (ArrayList) D[i];
			int Pos 		= (int) Row[ 0 ];			
			int id 			= (int) Row[ 1 ];
			string Short 	= (string) Row[ 2 ];
			string Nazwa 	= (string) Row[ 3 ];			
			int Pkt			= (int) Row[ 4 ];
			int uid			= (int) Row[ 5 ];
			int Change 		= (int) Row[ 6 ];			
			
			
			Transform Rw = Add2Grid(GridElimination, RowPrefabElimination);
			
			STT(Rw, "sid", id.ToString());
			STT(Rw, "uid", uid.ToString());
			STT(Rw, "Pos", Pos.ToString() + ".");			
			STT(Rw, "Short", Short);			
			STT(Rw, "Nazwa", Nazwa);			
			STT(Rw, "Pkt", Pkt.ToString());
			UISprite PosChange = Rw.Find("PosChange").GetComponent<UISprite>();
			PosChange.spriteName = "none";
			if (Change > 0) PosChange.spriteName = "arrowRank_up";
			else if(Change < 0) PosChange.spriteName = "arrowRank_down";			
			
			if (SojID == id) { Rw.Find("Tlo").GetComponent<UISprite>().color = Color.green; Rw.Find("Tlo").GetComponent<UISprite>().alpha = 0.5f; }
			}
		}
		
		/// <summary>
		/// Each row holds position, sid, name, points at index 3 and wins at index 4.
		/// </summary>
		private void ShowTabela(ArrayList D, int SojID)
		{
			
			for (int i = 0, c = D.Count; i<c; i++)
			{
			ArrayList Row = (ArrayList) D[i];
			int Pos 	    = (int) Row[ 0 ];			
			int sid 		= (int) Row[ 1 ];
			string Nazwa 	= (string) Row[ 2 ];			
			int WinCount	= (int) Row[ 4 ];	
			int Pkt			= (int) Row[ 3 ];	
			
			Transform Rw = Add2Grid(GridTabela, RowPrefabTabela);
			STT(Rw, "sid", sid.ToString());
			STT(Rw, "Pos", Pos.ToString() + ".");			
			STT(Rw, "Nazwa", Nazwa);			
			STT(Rw, "Pkt", Pkt.ToString());
			STT(Rw, "Win", WinCount.ToString());			
			UISprite PosChange = Rw.Find("PosChange").GetComponent<UISprite>();
			UISprite Flag = Rw.Find("Flag").GetComponent<UISprite>();
			
			string Short = string.Empty;
			if ( Flag.atlas.GetSprite(Short) != null ) Flag.spriteName = Short;
			
			
			// PosChange always stays none here. The colours below overwrite one another in order:
			// green for positions up to WCHODZI unless TAB is "1", red when Pos > c - WYPADA (with
			// 12 rows and WYPADA 3, positions 10 to 12), and green again for the row whose sid
			// equals SojID, so that row wins over both.
			PosChange.spriteName = "none";
			
			// Wchodza
			if (Pos <= WCHODZI && TAB != "1")
			{ Rw.Find("Tlo").GetComponent<UISprite>().color = Color.green; Rw.Find("Tlo").GetComponent<UISprite>().alpha = 0.5f; }
			// Wypadaja
			if (Pos > (c-WYPADA))
			{ Rw.Find("Tlo").GetComponent<UISprite>().color = Color.red; Rw.Find("Tlo").GetComponent<UISprite>().alpha = 0.5f; }
			
			// zaznaczenie swojogo kraju
			if (SojID == sid) { Rw.Find("Tlo").GetComponent<UISprite>().color = Color.green; Rw.Find("Tlo").GetComponent<UISprite>().alpha = 0.5f; }
			
			}
		}
		
		
		/// <summary>
		/// Same row layout and Calc rule as in the other league window: scores show only when Calc
		/// is 2, and a match is green when either side id equals SojID.
		/// </summary>
		private void ShowWyniki(ArrayList D, int SojID)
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
			if (SojID == side1ID || SojID == side2ID) { Rw.Find("Tlo").GetComponent<UISprite>().color = Color.green; Rw.Find("Tlo").GetComponent<UISprite>().alpha = 0.5f; }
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
			
			// The old position minus the new one: moving from 5 to 3 gives 2 and the up arrow,
			// while OPos 0 or an unchanged position gives no arrow.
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
			
			Rw.Find("Flag").GetComponent<UISprite>().spriteName = Flag;
			
			if (Me.UID == uid)
			{
				UISprite Tlo = Rw.Find("Tlo").GetComponent<UISprite>();
				Tlo.color = Color.green; Tlo.alpha = 0.5f;
			}
			}
		}
		
		
		/// <summary>
		/// Runs AfterUpdateData once per Open, then clears the flag.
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
		/// After repositioning the five grids, it resets the LeftMenuScrollView and then moves its
		/// scroll bar to the open tab.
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
			
			// resetowanie pozycji
			UIScrollView ScrollView1 = transform.Find("LeftMenuScrollView").GetComponent<UIScrollView>();
			ScrollView1.ResetPosition();		
			// Float division: tab 4 of 10 gives 0.4, and Elimination, at aG 0, gives 0, the start
			// of the bar.
			transform.Find("ScrollLeftMenu").GetComponent<UIScrollBar>().value =  (float) aG / (float) LICZBA_LIG;
			
			
		}
	
	
	// Kategorie i podkotegorie
	public void BT_MAIN_MENU()
	{
		Transform Bt = UICamera.hoveredObject.transform; 	
		string val = Bt.Find("val").GetComponent<UILabel>().text;		
		// Sends the clicked tab value with the sub-tab cleared and page 0.
		SEND(val, string.Empty, 0);
	}
	
	// wersja alternatywna , punkty 
	public void BT_KAT()
	{
		string Name = UICamera.hoveredObject.transform.name;
		// Every BT_ is removed from the clicked object's name, so BT_Wyniki sends Wyniki as the
		// sub-tab.
		string val = Regex.Replace(Name, "BT_", string.Empty);
		
		SEND(TAB, val, 0);
	}
	

	
	/// <summary>
	/// Request order: the LigaSojuszowa tag, then tab, sub-tab and the page as an int, handed to
	/// Send with true.
	/// </summary>
	public void SEND(string t, string pt, int p)
	{
		ArrayList D = new ArrayList();
		D.Add("LigaSojuszowa");
		D.Add(t);
		D.Add(pt);
		D.Add(p);		
		Send(D, true);
	}
	
	
	
	/// <summary>
	/// Paging resends TAB and PTAB with page 1, PAGE-1, PAGE+1 or MAX_PAGE; PageMe sends 0 instead
	/// of a page number.
	/// </summary>
	public void PageUpHome() {	SEND( TAB, PTAB, 1); }
	public void PageUp()     { SEND(TAB, PTAB, PAGE-1);}	
	public void PageMe()     { SEND(TAB, PTAB, 0); }	
	public void PageDown()   { SEND(TAB, PTAB, PAGE+1);}
	public void PageDownEnd(){ SEND(TAB, PTAB, MAX_PAGE); }
	
	public void BT_ShowMsg()
	{
		Transform Bt = UICamera.hoveredObject.transform;
		Transform Row = Bt.parent;    
		// Reads the uid label from the clicked button's parent row; Convert.ToInt32 throws if its
		// text is not a number.
		string val = Row.Find("uid").GetComponent<UILabel>().text;
		int uid = Convert.ToInt32(val);
		Debug.Log("uid:"+uid);
		GUIWindowsCtrl Wcl= GUIWindowsCtrl.getInstance();
		string window = "Msg";
		ArrayList data = new ArrayList();
		data.Add(uid);
		Wcl.OnClickWinMailBox(window , data);
	}
	
	public void BT_ShowSojusz()
	{
		Transform Bt = UICamera.hoveredObject.transform;
		Transform Row = Bt.parent;    
		// The sid label on the parent row is written by ShowElimination or ShowTabela, and the
		// parsed id goes to the Show window in a one-item list.
		string val = Row.Find("sid").GetComponent<UILabel>().text;
		int sid = Convert.ToInt32(val);
		GUIWindowsCtrl Wcl= GUIWindowsCtrl.getInstance();
		string window = "Show";
		ArrayList data = new ArrayList();
		data.Add(sid);
		Wcl.OnClickWinSojusz(window , data);
	}
}
