/*
 * Shows the club league screen: a menu with the elimination stage and each numbered league, an
 * optional sub-tab bar, page navigation, and one of four result lists. Open reads the league
 * options from Da[2] and the menu state (tab, sub-tab, page, last page) from Da[3]. It rebuilds
 * the menu, clears the four data grids, and refills only the list that TAB and PTAB select, using
 * the rows in Da[4]. Layout is deferred: Update calls AfterUpdateData, which repositions the grids
 * and moves the menu scrollbar to the current entry. Every button goes through SEND, which packs
 * tab, sub-tab and page into a "LigaKlubowa" command.
 */
using System.Collections;
using UnityEngine;

public class winLigaKlubowa : WIN  {

 public Transform             GridMenu ;
 public Transform    RowPrefabMainMenu ;
    
 public Transform            TopMenu ;
 public Transform     NavigationPage ;

 public Transform       GridElimination ;
 public Transform   RowPrefabElimination ;
 
 
	public Transform  GridTabela ;
  public Transform RowPrefabTabela ;
  
  
 public Transform  GridWyniki ;
 public Transform RowPrefabWyniki ;


 public Transform  GridTheBest ;
 public Transform RowPrefabTheBest ;



 protected bool isAfterUpdateData = false ;  

 protected int PAGE = 0 ;					// aktualna strona
 protected int MAX_PAGE = 0;				// ostatnia strona

 protected ArrayList MENU  ;               // faktyczny AKTUALNY stan Menu
                                           // to co zostało do serwera wysłane
 protected string TAB = string.Empty ;
 protected string PTAB = string.Empty ;
 
 public int LICZBA_LIG = 10 ;								// uwaga ID!! od 0 do 10
 
 /// <summary>
 /// Open fills these from Opt. ShowTabela tints the top WCHODZI rows of a table, and the bottom
 /// WYPADA rows (LAST_WYPADA in the last league).
 /// </summary>
 public int WCHODZI = 0 ;
 public int WYPADA = 0;
 public int LAST_WYPADA = 0;

 /// <summary>
 /// Holds the index of the menu entry that equals TAB (0 for Elimination). AfterUpdateData uses it
 /// to place the menu scrollbar.
 /// </summary>
 protected int aG =0 ;

    public override void Open(ArrayList Da){


      RowPrefabMainMenu.gameObject.SetActive(false);
      RowPrefabElimination.gameObject.SetActive(false);
      RowPrefabTabela.gameObject.SetActive(false);
      RowPrefabWyniki.gameObject.SetActive(false);
      RowPrefabTheBest.gameObject.SetActive(false);


      ArrayList Opt = (ArrayList) Da[2] ;
      MENU = (ArrayList) Da[3] ;
      ArrayList DA = (ArrayList) Da[4] ;

      // TAB is either "Elimination" or a league number as text, so it can be compared with the val
      // labels built below.
      TAB = (string) MENU[0];
      PTAB = (string) MENU[1];

      PAGE = (int) MENU[2];
      MAX_PAGE= (int) MENU[3];

      CleanGrid(GridMenu) ;
      
      LICZBA_LIG = (int)Opt[0] ;			// liczba lig łącznie
	    WCHODZI = (int)Opt[1] ;				// ile wchodzi 
	    WYPADA = (int)Opt[2];				// ile spada
	    LAST_WYPADA = (int)Opt[3];			// ile spada z ostatniej fazy grupowej
	    
	    // t 0 is the "Elimination" entry, then the numbered leagues.
	    for(int t=0; t<=LICZBA_LIG;t++){
	        
	        // sks is both what BT_MAIN_MENU sends and what is compared with TAB. Example: with
	        // LICZBA_LIG 10 the menu has 11 entries, "Elimination" and then "1" to "10".
	        string sks = t > 0 ? t.ToString() : "Elimination"; 
	     
	      Transform MAIN_RowS = Add2Grid(GridMenu,RowPrefabMainMenu) ;
	      UILabel Label= MAIN_RowS.Find("Label").GetComponent<UILabel>() ;
	      
        Label.text =  t > 0 ? "{lng_League} " + sks : "{lng_Elimination}";
	      
	      
	      MAIN_RowS.Find("val").GetComponent<UILabel>().text = sks;
	      
	      UIButton BT = MAIN_RowS.GetComponent<UIButton>() ;
	      // The entry for the current tab is disabled and its index is stored in aG. If no entry
	      // matches TAB, aG keeps its value from the previous Open.
	      bool isup = sks != TAB ;
	      
	     SetButtonEnabled(BT,isup) ; 
	     if (!isup)
        {
          aG = t;
        }
      }

      bool isP =PTAB != string.Empty ;
      TopMenu.gameObject.SetActive(isP) ;
 
      // Navigation appears only when there is more than one page. Example with 3 pages: page 1
      // disables PageUpHome and PageUp, page 3 disables PageDown and PageDownEnd, and page 2
      // enables all four.
      bool isNP = MAX_PAGE >1 ;
      NavigationPage.gameObject.SetActive(isNP);
      
      
      if(isNP){
      
        bool pageUp = true, pageDown = true ,pageDownEnd = true, pageUpHome = true;
      
      
        if(PAGE ==1 ){
            pageUp = false;
            pageUpHome = false;
        }
        
        if(PAGE == MAX_PAGE){
       
          pageDown = false;

          pageDownEnd = false;
        }
        
          NavigationPage.Find("PageUpHome").GetComponent<UIButton>().isEnabled = pageUpHome ;
          NavigationPage.Find("PageUp").GetComponent<UIButton>().isEnabled = pageUp ;
          
          NavigationPage.Find("PageDown").GetComponent<UIButton>().isEnabled = pageDown ;
          NavigationPage.Find("PageDownEnd").GetComponent<UIButton>().isEnabled = pageDownEnd ;
          
          
          
      }
      

      // Only one of these lists is refilled below, so all four are cleared to drop rows left from
      // the previous tab.
      CleanGrid(GridElimination) ;
      CleanGrid(GridTabela) ;
      CleanGrid(GridWyniki) ;
      CleanGrid(GridTheBest) ;
      
      bool isE = TAB == "Elimination" ;
      transform.Find("TabHeadElimination").gameObject.SetActive(isE) ;
      
      int KlubID = Me.KlubID ;
      Debug.Log("win KlubID:"+KlubID) ;
      
	    // TAB selects Elimination, and PTAB selects the other three lists. Tabela parses TAB as
	    // the league number, so it needs a numeric TAB.
	    if(TAB == "Elimination"){
	      ShowElimination(DA,KlubID);
	    }
	    

	    
      if(PTAB == "Wyniki") ShowWyniki(DA,KlubID) ;
      
      
      if(PTAB == "Tabela") ShowTabela(DA,KlubID,int.Parse(TAB),LICZBA_LIG);
      
      
      if(PTAB == "TheBest") ShowTheBest(DA);
      
      isAfterUpdateData = true ;
    

    }
    
    /// <summary>
    /// Each row holds position, club id, name, flag sprite, points and position change. The flag is
    /// set only if the atlas has that sprite, the arrow follows the sign of the change, and the
    /// viewer's club is tinted green.
    /// </summary>
    private void ShowElimination(ArrayList D,int KlubID){
    
    
      int ICO = D.Count ;
      
      for(int t=0;t<ICO;t++){
      
        ArrayList Rows = (ArrayList)D[t] ;
      
        int Pos = (int) Rows[0] ;
        int id = (int)Rows[1] ;
        string Nazwa = (string) Rows[2] ;
        string Flaga = (string) Rows[3];
        int Pkt = (int) Rows[4] ;
        int PosChange = (int) Rows[5] ;
        
        Transform RowsG = Add2Grid(GridElimination,RowPrefabElimination) ;
        
        STT(RowsG, "idk", id.ToString()) ;
        STT(RowsG, "Pos", Pos.ToString()+".") ;
        STT(RowsG, "Nazwa", Nazwa) ;
        STT(RowsG, "Pkt", Pkt.ToString()) ;
        
        UISprite PosChangeU = RowsG.Find("PosChange").GetComponent<UISprite>() ;
        UISprite FlagU = RowsG.Find("Flag").GetComponent<UISprite>() ;
        
        if(FlagU.atlas.GetSprite(Flaga) != null){
            FlagU.spriteName = Flaga ;
        }
        
        PosChangeU.spriteName = "none" ;
        if(PosChange> 0){
            PosChangeU.spriteName = "arrowRank_up" ;
        }else if(PosChange < 0){
            PosChangeU.spriteName = "arrowRank_down" ;
        }
        
        if(KlubID == id){
                RowsG.Find("Tlo").GetComponent<UISprite>().color = Color.green ;
                RowsG.Find("Tlo").GetComponent<UISprite>().alpha = .5f ;
        }
      
      }
   
    }

    /// <summary>
    /// Tints are applied in the order green, red, blue, so a later rule overrides an earlier one on
    /// the same row.
    /// </summary>
    private void ShowTabela(ArrayList D,int KlubID,int LIGA,int LICZBA_LIG){


      int ICO = D.Count ;
      
      for(int t=0;t<ICO;t++){
      
          ArrayList Rows = (ArrayList)D[t];
          int Pos = (int)Rows[0];
          int id = (int)Rows[1];
          string Nazwa = (string)Rows[2];
          string Flaga = (string)Rows[3];
          int Pkt = (int)Rows[4];
          int Wygr = (int)Rows[5];
          
          Transform RowsG = Add2Grid(GridTabela, RowPrefabTabela);
          
         STT(RowsG, "idk", id.ToString()) ;
         STT(RowsG, "Pos", Pos.ToString()+".") ;
         STT(RowsG, "Nazwa", Nazwa) ;
         STT(RowsG, "Pkt", Pkt.ToString()) ;
         STT(RowsG, "Win", Wygr.ToString()) ;
         
        UISprite PosChangeU = RowsG.Find("PosChange").GetComponent<UISprite>() ;
        UISprite FlagU = RowsG.Find("Flag").GetComponent<UISprite>() ;
        
        if(FlagU.atlas.GetSprite(Flaga) != null){
            FlagU.spriteName = Flaga ;	// Flagi beda nizmienne we wszystkich langu
        }
        
         PosChangeU.spriteName = "none" ;
         
         if( Pos <= WCHODZI && TAB != "1"){
          RowsG.Find("Tlo").GetComponent<UISprite>().color = Color.green ;
          RowsG.Find("Tlo").GetComponent<UISprite>().alpha = .5f ;
         }
         
         // Example: with 12 rows and WYPADA 3 the test is Pos > 9, so positions 10 to 12 are red.
         // When LIGA equals LICZBA_LIG, LAST_WYPADA is used instead.
         bool isOst = LIGA == LICZBA_LIG ;
         int nWYPA = (isOst) ? LAST_WYPADA : WYPADA;
         if( Pos > ICO- nWYPA ){
          RowsG.Find("Tlo").GetComponent<UISprite>().color = Color.red ;
          RowsG.Find("Tlo").GetComponent<UISprite>().alpha = .5f ; 
         }
         
         if(KlubID == id){
            RowsG.Find("Tlo").GetComponent<UISprite>().color = Color.blue ; 
                RowsG.Find("Tlo").GetComponent<UISprite>().alpha = .5f ; 
         }
      
      }
    }

    /// <summary>
    /// Each row is one match between two sides. Scores show only when Checked is 2 and appear as
    /// "-" otherwise; the row turns green when the viewer's club is on either side.
    /// </summary>
    private void ShowWyniki( ArrayList D,int  KlubID){
          
      int ICO = D.Count ;
      
      for(int t=0;t<ICO;t++){
      
      
          ArrayList row = (ArrayList) D[t] ;
        
          int kuid= (int) row[0] ;
          string TimeStart = (string) row[1] ;
          int side1ID= (int) row[2] ;
          int side2ID = (int) row[3] ;
          string Strona1 = (string) row[4] ;
          string Strona2 = (string) row[5] ;
          int Pkt1 = (int) row[6] ;
          int Pkt2 = (int) row[7] ;
          int Checked = (int) row[8] ;
          
          string SPA = (Checked == 2) ? Pkt1.ToString():"-" ;
          string SPB = (Checked == 2) ? Pkt2.ToString():"-" ;
        
        	Transform RowsG = Add2Grid(GridWyniki,RowPrefabWyniki) ;
        	
        	STT(RowsG, "kuid",  kuid.ToString()) ;
          STT(RowsG, "Start",  TimeStart) ;
        	
        	STT(RowsG, "Strona1",  Strona1) ;
          STT(RowsG, "Strona2",  Strona2) ;
          
          STT(RowsG, "Pkt1",  SPA) ;
          STT(RowsG, "Pkt2",  SPB) ;

          
          if(KlubID == side1ID || KlubID == side2ID){
                RowsG.Find("Tlo").GetComponent<UISprite>().color = Color.green ;
                RowsG.Find("Tlo").GetComponent<UISprite>().alpha = .5f ;
          }
      }
    }


   # region The Best 
   
   
  private void ShowTheBest(ArrayList DA){

      int ICO = DA.Count ;
      
      
      for(int t=0;t<ICO;t++){
      
        ArrayList Data = (ArrayList)DA[t] ;
        

     int Pos = (int) Data[0];
     int UserID = (int) Data[1];
     string Nick = (string) Data[2];
     string Klub = (string) Data[3];
     string CoutryACRO = (string) Data[4];
     int Pkt = (int) Data[5];
     int NP = (int) Data[6];
     
     Transform RowsG = Add2Grid(GridTheBest,RowPrefabTheBest) ;
        	
        	
    // BT_ShowMsg reads this uid label back from the row of the clicked button.
    STT(RowsG, "uid",  UserID) ;
    STT(RowsG, "Pos",  Pos+".") ;
    STT(RowsG, "Nick",  Nick) ;
    STT(RowsG, "Klub",  Klub) ;
    STT(RowsG, "Pkt",  Pkt) ;
      
     // Example: NP 5 and Pos 3 give +2, which shows an up arrow. NP 0, or NP equal to Pos, shows
     // no arrow.
     int PosChange = (NP == 0 || NP == Pos) ?  0 : NP - Pos;
     
        UISprite PosChangeU = RowsG.Find("PosChange").GetComponent<UISprite>() ;
        PosChangeU.spriteName = "none" ;
        if(PosChange > 0){
            PosChangeU.spriteName = "arrowRank_up" ;
        }else if(PosChange <0){
            PosChangeU.spriteName = "arrowRank_down" ;	
        }
        
        RowsG.Find("Flag").GetComponent<UISprite>().spriteName = CoutryACRO  ;


    if(Me.UID == UserID){
      UISprite z = RowsG.Find("Tlo").GetComponent<UISprite>() ;
      z.color = Color.green ;
      z.alpha = .5f ;
    }



   }




  }


   # endregion





  void Update(){
		if(isAfterUpdateData){
			AfterUpdateData();
			isAfterUpdateData=false ;
		}
	}



    #region Aktualizacja danych
    /// <summary>
    /// Repositions all five grids, whether or not Open filled them.
    /// </summary>
    public void AfterUpdateData(){
      UIGrid UIGrid_= GridMenu.GetComponent<UIGrid>() ;
      UIGrid_.Reposition();
      
      UIGrid_= GridElimination.GetComponent<UIGrid>() ;
      UIGrid_.Reposition();
      
      UIGrid_= GridTabela.GetComponent<UIGrid>() ;
      UIGrid_.Reposition();
      
      UIGrid_= GridWyniki.GetComponent<UIGrid>() ;
      UIGrid_.Reposition();
      
      UIGrid_= GridTheBest.GetComponent<UIGrid>() ;
      UIGrid_.Reposition();
      
      // The scrollbar value is aG divided by LICZBA_LIG. Example: league 5 of 10 gives 0.5, and
      // Elimination gives 0.
      UIScrollView UIS= transform.Find("LeftMenuScrollView").GetComponent<UIScrollView>();
      UIS.ResetPosition();
      
      // ustawienie scrollBara
      transform.Find("ScrollLeftMenu").GetComponent<UIScrollBar>().value = (float)aG / (float)LICZBA_LIG;
    }
  #endregion


  #region Obsluzenie przyciskow

  public void BT_MAIN_MENU(){
  
    Transform BT = UICamera.hoveredObject.transform ;
    string	val = BT.Find("val").GetComponent<UILabel>().text;

    // The val label holds the sks set in Open, so a menu click sends that tab with an empty
    // sub-tab and page 0.
    SEND(val,string.Empty,0) ;
  }


  public void BT_KAT(){
  
      string kat = UICamera.hoveredObject.transform.name;

      // Regex.Replace with no anchor removes every "BT_" in the name, so "BT_Tabela" becomes
      // "Tabela". The current TAB is kept and the page is reset to 0.
      kat =System.Text.RegularExpressions.Regex.Replace(kat, "BT_", string.Empty);
      SEND(TAB,kat,0) ;
     

  }
  
  
  public void PageUpHome(){
      // One Page Up Home
  	SEND(TAB,PTAB, 1) ;
  }

  /// <summary>
  /// Open disables PageUp on page 1, so whenever this is clicked PAGE - 1 is at least 1.
  /// </summary>
  public void PageUp(){
      // One Page Up
  	SEND(TAB,PTAB, PAGE - 1) ;
  }
  
  
  /// <summary>
  /// Sends page 0, the same page value the menu and sub-tab buttons send.
  /// </summary>
  public void PageMe(){
  	SEND(TAB,PTAB, 0) ;
  }
  public void PageDown(){
  	SEND(TAB,PTAB, PAGE + 1) ;
  }
  public void PageDownEnd(){
  	SEND(TAB,PTAB, MAX_PAGE) ;
  }



public void BT_ShowMsg(){
  



// The button sits inside a result row, so its parent holds the uid label filled by ShowTheBest.
// Convert.ToInt32 throws FormatException if that text is not a number.
Transform BT = UICamera.hoveredObject.transform ;
Transform row = BT.parent ;
string	val = row.Find("uid").GetComponent<UILabel>().text;
 int uid = System.Convert.ToInt32(val); ;
 Debug.Log("uid:"+uid) ;
  GUIWindowsCtrl GUI = GUIWindowsCtrl.getInstance();

string iname = "Msg" ;
			  ArrayList args = new ArrayList() ;
			  		
			  		args.Add(uid) ;
			  GUI.OnClickWinMailBox(iname,args) ;
}

  /// <summary>
  /// Every navigation button ends here. The command is ["LigaKlubowa", tab, sub-tab, page], the
  /// same order as the first three MENU fields read in Open.
  /// </summary>
  public void SEND(string t, string pt, int p){
    ArrayList Command = new ArrayList() ;
    Command.Add("LigaKlubowa");
    Command.Add(t);
    Command.Add(pt);
    Command.Add(p);
    
    Send(Command,true);
  }
 #endregion 


}
