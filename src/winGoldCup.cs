/*
 * Renders a gold cup view whose tab buttons, page navigation and grids are driven by the arrays
 * passed to Open. Open rebuilds a left menu with an elimination tab and one tab per group. It
 * fills either the elimination ranking or a group table with results, then sets a flag so that
 * Update repositions the grids on the next frame. Each button handler sends a new request through
 * SEND, and the reply is expected to reopen the window with fresh data.
 */
using UnityEngine;
using System.Collections;

public class winGoldCup : WIN
{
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
	
	/// <summary>
	/// Set at the end of Open and cleared in Update, so the layout work in AfterUpdateData runs
	/// once, a frame after the rows are added.
	/// </summary>
	protected bool isAfterUpdateData = false;
	
	protected string TAB = string.Empty;
	protected string PTAB = string.Empty;
	
	protected int PAGE = 0;
	protected int MAX_PAGE = 0;
	
	/// <summary>
	/// Layout is tab, subtab, current page, page count and, for the elimination tab only, the
	/// qualifying position cutoff at index 4.
	/// </summary>
	protected ArrayList MENU;
	
	/// <summary>
	/// Index of the menu button that matches the current tab, taken from the menu loop in Open.
	/// </summary>
	protected int aG = 0;
	protected int LiczbaGrup = 1;
	
	public override void Open( ArrayList Da )
	{
		// The prefabs are hidden so that only the instantiated copies show inside the grids.
		RowPrefabMainMenu.gameObject.SetActive(false);	
		RowPrefabTabela.gameObject.SetActive(false);	RowPrefabWyniki.gameObject.SetActive(false);	RowPrefabElimination.gameObject.SetActive(false);
		
		ArrayList L = (ArrayList)Da[2];
		MENU = (ArrayList)Da[3];
		ArrayList DATA = (ArrayList)Da[4];
		
		int player_grupa = (int)L[0];
		LiczbaGrup = (int)L[1];
		
		TAB = (string)MENU[0];		
		PTAB = (string)MENU[1];		
		PAGE = (int)MENU[2];		
		MAX_PAGE  = (int)MENU[3];
						
		CleanGrid(GridMenu);
			 
		// The bound is inclusive, so LiczbaGrup = 3 gives four buttons: Elimination, 1, 2, 3.
		// Index 0 is always the elimination tab.
		for(int i=0;i<=LiczbaGrup;i++)
		{
			string val = (i > 0 ? i.ToString() : "Elimination");
			
			Transform T = Add2Grid(GridMenu, RowPrefabMainMenu);
			UILabel LAB = T.Find("Label").GetComponent<UILabel>();
			LAB.text = (i > 0 ? "{lng_TeamGroup} "+val.ToString() : "{lng_Elimination}");
			
			// The hidden val label carries the tab key that BT_MAIN_MENU sends back when the
			// button is clicked.
			T.Find("val").GetComponent<UILabel>().text = val;
			
			UIButton bt = (T).GetComponent<UIButton>();
			
			// The button for the active tab is disabled so it works as the selected marker.
			bool enable = (val != TAB);
			
			SetButtonEnabled(bt, enable);
			
			if(enable == false) aG = i;				
		}
		
		// The top submenu appears only when a subtab is set, and page navigation only when there
		// is more than one page.
		bool	en_main = (PTAB != string.Empty);		
		TopMenu.gameObject.SetActive(en_main);
		bool	en_page = (MAX_PAGE > 1);		
		NavigationPage.gameObject.SetActive(en_page);
		
		
		if(en_page)
		{
			bool pageUp = true;
			bool pageDown = true;
			bool pageUpHome = true;
			bool pageDownEnd = true;
			// On page 1 the home and up buttons are disabled, and on the last page the down and
			// end buttons are. With MAX_PAGE = 5 and PAGE = 5, only home and up stay enabled.
			if(PAGE == 1)
			{
				pageUp = false;
				pageUpHome = false;
			}
			if(PAGE == MAX_PAGE)
			{
				pageDown = false;
				pageDownEnd = false;
			}
            
			NavigationPage.Find("PageUpHome").GetComponent<UIButton>().isEnabled = pageUpHome;
            NavigationPage.Find("PageUp").GetComponent<UIButton>().isEnabled = pageUp;
            NavigationPage.Find("PageDown").GetComponent<UIButton>().isEnabled = pageDown;
            NavigationPage.Find("PageDownEnd").GetComponent<UIButton>().isEnabled = pageDownEnd;
		}
				
		CleanGrid(GridElimination);	CleanGrid(GridTabela);	CleanGrid(GridWyniki);
		
		bool visTabela = (TAB != "Elimination");		transform.Find("TabHeadTabela").gameObject.SetActive(visTabela);
		bool visElim = (TAB == "Elimination");		transform.Find("TabHeadElimination").gameObject.SetActive(visElim);
		
		
		int myTeamID = Me.GoldTeamID;
		
		
		if(TAB == "Elimination") 
		{
			// MENU[4] is read only on the elimination tab, so other tabs need not send it.
			int maxLP = (int)MENU[4];
					
			ShowElimination(DATA, myTeamID, maxLP);
		}
		// For the Tabela subtab, DATA[0] holds the standings rows and DATA[1] holds the match
		// rows.
		if(PTAB == "Tabela") 
		{	
			ShowTabela((ArrayList)DATA[0], myTeamID);			
			ShowWyniki((ArrayList)DATA[1], myTeamID);
		}
		
		isAfterUpdateData = true;
	}
	
	private void ShowTabela(ArrayList D, int TeamID)
	{
		int S = D.Count;		
		for(int i=0;i<S;i++)
		{
			ArrayList DD = (ArrayList)D[i];
			
			int LP = (int)DD[0];
			
			int tid = (int)DD[1];
			
			string nazwa = (string)DD[2];
			
			int pkt = (int)DD[3];
			
			int win = (int)DD[4];
			
			string flag = (string)DD[5];
						
			bool E = (true);
			
			Transform T = Add2Grid(GridTabela, RowPrefabTabela);
	
	
			STT(T, "tid",   tid.ToString());
			STT(T, "Pos",   LP.ToString()+".");			
			STT(T, "Nazwa", nazwa);			
			STT(T, "Pkt",   pkt.ToString());			
			STT(T, "Win",   win.ToString());
			
			UISprite Spr = T.Find("PosChange").GetComponent<UISprite>();			
			UISprite Spr2 = T.Find("Flag").GetComponent<UISprite>();
			// The flag sprite is changed only when the atlas has a sprite with that name.
			// Otherwise the prefab's sprite stays.
			if(Spr2.atlas.GetSprite(flag) != null)
			{
				Spr2.spriteName = flag;
			}
			Spr.spriteName = "none";
					
			T.Find("Pos").GetComponent<UILabel>().color = (E == true ? Color.green : Color.red);
			
			// The row of the viewer's own team gets a half-transparent green background.
			if(TeamID == tid)
			{					
				T.Find("Tlo").GetComponent<UISprite>().color = Color.green;
				T.Find("Tlo").GetComponent<UISprite>().alpha = 0.5f;
			}		
			
		}	
	}
	
	private void ShowWyniki(ArrayList D, int TeamID)
	{
		int S = D.Count;		
		for(int i=0;i<S;i++)
		{
			ArrayList DD = (ArrayList)D[i];			
			int id = (int)DD[0];
			string start = (string)DD[1];
			int side1ID    = (int)DD[2];
			int side2ID    = (int)DD[3];
			string nazwa1 = (string)DD[4];
			string nazwa2 = (string)DD[5];			
			int pkt1 = (int)DD[6];
			int pkt2 = (int)DD[7];
			// Scores are shown only when the status is 2. Otherwise both score cells show "-".
			int stat = (int)DD[8]; //0 - brak, 1 - w grze, 2 - zakonczony
						
			string pkt1_v = (stat == 2 ? pkt1.ToString() : "-");
			string pkt2_v = (stat == 2 ? pkt2.ToString() : "-");
			
			Transform T = Add2Grid(GridWyniki, RowPrefabWyniki);
	
			STT(T, "kuid",    id.ToString());
    		STT(T, "Start",   start);
			STT(T, "Strona1", nazwa1);
			STT(T, "Strona2", nazwa2);			
			STT(T, "Pkt1",    pkt1_v);
			STT(T, "Pkt2",    pkt2_v);
						
			// A match is highlighted when the viewer's team plays on either side.
			if(TeamID == side1ID || TeamID == side2ID)           
			{					
				T.Find("Tlo").GetComponent<UISprite>().color = Color.green;
				T.Find("Tlo").GetComponent<UISprite>().alpha = 0.5f;
			}	
			
		}
	}
		
	private void ShowElimination(ArrayList D, int TeamID, int MaxTeams)
	{
		int S = D.Count;		
		for(int i=0;i<S;i++)
		{
			ArrayList DD = (ArrayList)D[i];
			
			int POS = (int)DD[0];
			
			int tid = (int)DD[1];
			
			string short_nazwa = (string)DD[2];
			
			string nazwa = (string)DD[3];
			
			int  pkt = (int)DD[4];
			
			// The uid written to the row is what BT_ShowMsg later reads back from the row to open
			// a message.
			int uid = (int)DD[5];
			
			int poz_change = (int)DD[6];
						
			Transform T = Add2Grid(GridElimination, RowPrefabElimination);
	
	
			STT(T, "tid",   tid.ToString());
			STT(T, "uid", uid.ToString());
			STT(T, "Pos",   POS.ToString()+".");						
			STT(T, "Short", short_nazwa);			
			STT(T, "Nazwa", nazwa);						
			STT(T, "Pkt",   pkt.ToString());	
					
			// Positions up to MaxTeams are green and the rest are red. With MaxTeams = 16,
			// position 16 is green and position 17 is red.
			T.Find("Pos").GetComponent<UILabel>().color = (POS <= MaxTeams ? Color.green : Color.red);
			
			UISprite Spr = T.Find("PosChange").GetComponent<UISprite>();			
			Spr.spriteName = "none";
			// A positive change shows an up arrow and a negative one a down arrow. Zero keeps the
			// "none" sprite.
			if(poz_change > 0) Spr.spriteName = "arrowRank_up";
			else if(poz_change < 0) Spr.spriteName = "arrowRank_down";
			
			if(TeamID == tid)
			{					
				T.Find("Tlo").GetComponent<UISprite>().color = Color.green;
				T.Find("Tlo").GetComponent<UISprite>().alpha = 0.5f;
			}																
		}		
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
		// Every grid is repositioned because Open clears and refills them, and the menu scroll
		// view is reset to its start.
		UIGrid G = GridMenu.GetComponent<UIGrid>();
		G.Reposition();		
		G = GridElimination.GetComponent<UIGrid>();
		G.Reposition();		
		G = GridTabela.GetComponent<UIGrid>();
		G.Reposition();		
		G = GridWyniki.GetComponent<UIGrid>();
		G.Reposition();		
	
		UIScrollView V = transform.Find("LeftMenuScrollView").GetComponent<UIScrollView>();
		V.ResetPosition();		
		
	}
	
		
	public void BT_MAIN_MENU()
	{
		// The clicked button is found through the hovered object. Its val label holds the tab key,
		// and the subtab and page are reset.
		Transform T = UICamera.hoveredObject.transform;
		string val = T.Find("val").GetComponent<UILabel>().text;		
	
		SEND(val, string.Empty, 0);
	}
	
	public void BT_KAT()
	{
		string s = UICamera.hoveredObject.transform.name;
		// The subtab key is the button name without "BT_". For example, "BT_Tabela" becomes
		// "Tabela".
		string t = System.Text.RegularExpressions.Regex.Replace(s, "BT_", string.Empty);
		
		SEND(TAB, t, 0);
	}
	
	
	
	/// <summary>
	/// The request list is ordered as "GoldCup", tab, subtab and page number.
	/// </summary>
	public void SEND(string t, string pt, int p)
	{
		ArrayList al = new ArrayList();
		
		al.Add("GoldCup");
		al.Add(t);
		al.Add(pt);
		al.Add(p);			// PageNum
		
		Send(al, true);
	}

    public void PageUpHome()
    {
        SEND(TAB, PTAB, 1);
    }
	
	public void PageUp()
	{
		SEND(TAB, PTAB, PAGE-1);
	}
	
	public void PageMe()
	{
		// Page 0 is sent here, while the other page buttons send explicit page numbers from 1 to
		// MAX_PAGE.
		SEND(TAB, PTAB, 0);
	}
	
	public void PageDown()
	{
		SEND(TAB, PTAB, PAGE+1);
	}

    public void PageDownEnd()
    {
        SEND(TAB, PTAB, MAX_PAGE);
    }

    public void BT_ShowMsg()
    {
        Transform T = UICamera.hoveredObject.transform;
        Transform P = T.parent;
        // The uid label sits on the same row as the clicked button. Convert.ToInt32 throws if its
        // text is not numeric.
        string suid = P.Find("uid").GetComponent<UILabel>().text;        
        int uid = System.Convert.ToInt32(suid);        Debug.Log("uid:" + uid);
        GUIWindowsCtrl.getInstance().OnClickWinMailBox("Msg", new ArrayList() { uid });
    }
    public void BT_ShowTeam()
    {
        Transform T = UICamera.hoveredObject.transform;
        Transform P = T.parent;
        // Reads the tid label written into the row by ShowTabela or ShowElimination.
        string stid = P.Find("tid").GetComponent<UILabel>().text;
        int tid = System.Convert.ToInt32(stid);
        GUIWindowsCtrl.getInstance().OnClickWinGoldTeam("Show", new ArrayList() { tid });
    }
}
