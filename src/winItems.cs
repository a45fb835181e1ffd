/*
 * Builds the shop's item list from server data and lets the user put items on or take them off.
 * Open clears the grid, finds or spawns the shop player model and turns the shop camera on. It
 * then clones ItemPrefab once for each entry in Da[3], filling in that row's sprites through
 * SetAV, its stats tooltip and its TakeOn/TakeOff button. Grid layout is not done in Open: Open
 * raises isAfterUpdateData, and the next Update calls AfterUpdateData. A button click reaches
 * BT_TAKE, which reads the item id back from the button's name and sends an "Items" command.
 * AfterClose turns the shop camera off again.
 */
using UnityEngine;
using System.Collections;

public class winItems : WIN  {

		public Transform Scroll ;
		public Transform Grid ;
    public Transform ItemPrefab ;

  /// <summary>
  /// Open sets this flag and Update clears it, so AfterUpdateData runs once in Update for each Open
  /// and not inside Open itself.
  /// </summary>
  protected bool isAfterUpdateData = false ;  
  /// <summary>
  /// Maps a key of the form "&lt;logo sprite&gt;_&lt;colour part&gt;", built by SetAV, to a logo
  /// tint. Open refills it on every call, so reopening the window overwrites the same entries.
  /// </summary>
  public Hashtable COLORS_LOGO = new Hashtable() ;



    public override void Open(ArrayList Da){

      COLORS_LOGO["TShirtLogoPitBull_White"]=Color.black ;
      COLORS_LOGO["TShirtLogoPitBull_Black"]=Color.white ;
      
      COLORS_LOGO["TShirtLogoLonsdale_White"]=Color.black ;
      
      COLORS_LOGO["TShirtLogoDoberman_White"]=Color.black ;
      
      COLORS_LOGO["TShirtLogoAlpha_White"]=Color.black ;


      ArrayList DaItems = (ArrayList) Da[2] ;
      ArrayList DaItemsActive = (ArrayList) Da[3] ;

	    UIGrid UIGrid_ = Grid.GetComponent<UIGrid>() ;
	    
	    
	    // childCount is read only once. Destroy takes effect only at the end of the frame, so
	    // GetChild(t) still returns every old row while this loop runs.
	    for(int xt= UIGrid_.transform.childCount,t=0;t< xt; t++){
	      Transform Item = UIGrid_.transform.GetChild(t) ;
	      Destroy(Item.gameObject) ;
	    }

      Spawner S = Spawner.getInstance();

        // An existing PlayerShop is reused. A spawned clone is renamed to PlayerShop at 57, so the
        // next Open finds it and does not spawn another.
        GameObject P = GameObject.Find("PlayerShop");
        Transform Player = null;
        if (P != null)
        {
            Player = P.transform;
        }

        CamOnOff(true);
	    
	    if(Player == null){
        
          GameObject PlayerClone = AssetsCtrl.Spawn("player", "Player");
          Player = PlayerClone.transform  ;
      }
      
      
      Player.name="PlayerShop" ;

      RuntimeAnimatorController Anim = AssetsCtrl.get<RuntimeAnimatorController>("animations",AnimCtrlID.MaleCtrl.ToString());
	          
      Player.GetComponent<Animator>().runtimeAnimatorController = Anim;
      
      Player.GetComponent<Animator>().SetFloat("SM", 13f);
      
      int Count = DaItemsActive.Count;
      
      // The template is switched on only while cloning, so the clones start active. It is switched
      // off again after the loop.
      ItemPrefab.gameObject.SetActive(true);
      
      for(int t=0;t< Count; t++){
      
      
            Transform Item = Instantiate(ItemPrefab, new Vector3(0, 0, 0), Quaternion.identity);
            UISprite UIav = Item.Find("av").GetComponent<UISprite>() ;
            UISprite UIav_logo = Item.Find("av_logo").GetComponent<UISprite>() ;
            ToolTip UIToolTip = UIav_logo.transform.GetComponent<ToolTip>();

            ArrayList itemDetails = (ArrayList)DaItemsActive[t]; // widzimy szczegóły aktualnego obiektu x
            string DbItemID = (string)itemDetails[0];    // ID="NikeLogoShirt_Red"
            string ItemCategory = (string)itemDetails[1];  // np. "Ciuch"
            bool isActive = (bool)itemDetails[2]; // czy aktywny
            Item.name = (t + 1) + "." + DbItemID ;

          
            // Reading C[1] needs the id to contain at least one '_'.
            string[] C = DbItemID.Split('_') ;

            string CatID = C[0] + "_" + C[1];		//  "NikeLogoShirt"  _ Red
            
            SetAV(Item, DbItemID);

            Item.Find("Active").transform.gameObject.SetActive(isActive);
            Transform BT = Item.Find("btTakeOnOff");

            //mozna zakladac tshirty
            UILabel bLabel = BT.GetComponentInChildren<UILabel>();
            if(BT == null) Debug.LogError("btTakeOnOff NULL");
            if(bLabel == null) Debug.LogError("bL NULL");

            // The button stays hidden unless a rule below sets showButton, so non-"Ciuch" items never
            // show it.
            bool showButton = false ;
            // Item har btTakeOnOff wlaczony
            if(ItemCategory == "Ciuch"){ //ciuchy, czesc templatu  

              // An inactive item always shows TakeOn. An active item shows TakeOff only when
              // itemDetails[3] is true; otherwise its button stays hidden.
              bool isItemActive = (bool)itemDetails[3];
                if(! isActive){
                   bLabel.text = "TakeOn";
                    showButton = true ;
                }else{
                          if(isItemActive){

                                bLabel.text = "TakeOff";
                                showButton = true ;
                          }

                }
           

                // The stats list has a fixed order, and its boxed types must exactly match the
                // casts below (int, int, float, float, int, float), because unboxing to any other
                // type throws InvalidCastException.
                System.Collections.ArrayList stats= (System.Collections.ArrayList)itemDetails[4];
         
                string TELT = "{lng_"+CatID+"}\n";
                

                int sila = (int)stats[0];
                int zdrowie = (int)stats[1];
                float krytyczne = (float)stats[2];
                float blok = (float)stats[3];
                int agresja = (int)stats[4];
                float speed = (float)stats[5];
                  
                
                // Only stats above zero get a line. Example: sila 5 with every other stat 0 gives
                // "{lng_<CatID>}\n{lng_Sila}: +5\n".
                if(sila>0) TELT = TELT + "{lng_Sila}: +" + sila  + "\n";
                if(zdrowie>0) TELT = TELT + "{lng_Zdrowie}: +" + zdrowie  + "\n";
                if(krytyczne>0) TELT = TELT + "{lng_Krytyczne}: +" + krytyczne  + "\n";
                if(blok>0) TELT = TELT + "{lng_Blok}: +" + blok  + "\n";
                if(agresja>0) TELT = TELT + "{lng_Agresja}: +" + agresja  + "\n";
                if(speed>0) TELT = TELT + "{lng_Speed}: +" + speed  + "\n";
                
                
                UIToolTip.SetText(TELT);

              }
            
            
            // The button is renamed "bt" + id, so BT_TAKE can recover the id from whichever button
            // was clicked.
            BT.name= "bt" + DbItemID;
            BT.gameObject.SetActive(showButton);

            Item.transform.parent = UIGrid_.transform ;
            // Setting parent keeps the world transform, so the local scale is reset to 1 after the
            // row moves into the grid.
            Item.localScale= new Vector3(1,1,1) ;
            Item.gameObject.SetActive(true);

            UILabel ItemName = Item.Find("Name").GetComponent<UILabel>() ;
            ItemName.text = "{lng_" + CatID + "}" ;
          
      
      }
      
      isAfterUpdateData = true ;
      ItemPrefab.gameObject.SetActive(false);


    }

    void CamOnOff(bool b){
        GameObject go = GameObject.Find("ShopPlayerView");
        Transform tr = go.transform.Find("ShopCamera");
        Camera cam = tr.GetComponent<Camera> ();
        cam.enabled = b;
  }

	void Update(){
		if(isAfterUpdateData){
			AfterUpdateData();
			isAfterUpdateData=false ;
		}
	}


    public override void AfterClose()
  	{
      CamOnOff(false);

    }

    #region Aktualizacja danych
    public void AfterUpdateData(){
      UIGrid UIGrid_= Grid.GetComponent<UIGrid>() ;
      UIGrid_.Reposition();
      
      UIScrollView UIS= Scroll.GetComponent<UIScrollView>();
      UIS.ResetPosition();
    }

    public void BT_TAKE(){

        string DBItemID = UICamera.hoveredObject.transform.name;

        // Only the leading "bt" is removed, so an id that contains "bt" stays whole.
        DBItemID=System.Text.RegularExpressions.Regex.Replace(DBItemID, "^bt", string.Empty);

        ArrayList Command = new ArrayList() ;
               Command.Add( "Items" ) ;
               Command.Add( DBItemID ) ;
               
              Send(Command,true);
    }
   #endregion
    
  /// <summary>
  /// Splits an id into a body sprite, a logo sprite and a colour. Example: "Shirt_Star_White" gives
  /// the body "ShirtWhite", the logo "ShirtLogoStar" and the colour key "ShirtLogoStar_White". If
  /// the atlas has no sprite of that name, the current sprite is kept.
  /// </summary>
  public void SetAV(Transform Item, string id){

    string[] CatLogoColor = id.Split('_');
    string avSprite = id;
    string LogoSprite = null;
    string LogoColor = null;
    // An id with fewer than three parts keeps its whole name as the body sprite and gets no logo.
    if (CatLogoColor.Length > 2)
    {
    avSprite = CatLogoColor[0] + CatLogoColor[2];
    LogoSprite = CatLogoColor[0] + "Logo" + CatLogoColor[1];
    LogoColor = CatLogoColor[2];
    }
    UISprite av = Item.Find("av").GetComponent<UISprite>();
    if (av.atlas.GetSprite(avSprite) != null)
    av.spriteName = avSprite;
    
    UISprite av_logo = Item.Find("av_logo").GetComponent<UISprite>();
    
    
    if (LogoSprite != null && av_logo.atlas.GetSprite(LogoSprite) != null)
    {
    av_logo.spriteName = LogoSprite;
    
    string ColorKey = LogoSprite + "_" + LogoColor;
    
    Color LogoCol = Color.white;
    // The Hashtable indexer returns null for a missing key, so any combination not in COLORS_LOGO
    // gets a white logo.
    if (COLORS_LOGO[ColorKey] != null)
    {
    LogoCol = (Color)COLORS_LOGO[ColorKey];
    }
    
    av_logo.color = LogoCol;
    }

  }
}
