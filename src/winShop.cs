/*
 * Builds a shop page from the incoming data. Open takes the menu name, a message and a token count
 * from one list and item rows from another. It destroys the grid's old rows and clones ItemPrefab
 * per item, filling name, icon, description, countdown, requirement overlay, price and buy button.
 * A flag makes the next Update reposition the grid and reset the scroll view. BT_KAT requests
 * another menu, and BT_BUY sends the menu with the id stored in the clicked button's Type label.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text.RegularExpressions;

public class winShop : WIN 
{

	// opened 
	protected bool isAfterUpdateData = false;
	
	// ShopMenu
	protected string MENU = string.Empty;
	
	// grid
	public Transform Scroll;
	public Transform Grid;
	/// <summary>
	/// Template row; it is left inactive after Open, so each clone is activated explicitly.
	/// </summary>
	public Transform ItemPrefab;
	
	
	public winShop(){
		
	}
	
	public override void Open(ArrayList Da) {
		
		ArrayList L = (ArrayList)Da[2];
		
		ArrayList AL = (ArrayList)Da[3];
		
		MENU = (string)L[0];
		
		string Msg = (string)L[1];
		
		int Tokeny = (int)L[2];
		
		Transform gmsg = transform.Find("MSG");
		
		gmsg.GetComponent<UILabel>().text = Msg; 
		
		
		Transform gtokeny = transform.Find("Tokeny");
		
		gtokeny.GetComponent<UILabel>().text = Tokeny.ToString("N0")+" {Tokeny}";
		
		UIGrid G = Grid.GetComponent<UIGrid>();
		
		// The child count is read once and Destroy takes effect at the end of the frame, so
		// indices stay valid here and repositioning waits for Update.
		int NODES = G.transform.childCount;
		for(int o = 0;o < NODES; o++){
			Transform Node = G.transform.GetChild(o);
			GameObject.Destroy(Node.gameObject);
		}
		
		int NEW_ELEMENTS = AL.Count;
		for (int i = 0; i < NEW_ELEMENTS; i++) 
		{
			Transform Tmp = Transform.Instantiate(ItemPrefab, new Vector3(0,0,0), Quaternion.identity);
			
			UISprite Img = Tmp.Find("img").GetComponent<UISprite>();
			
			ToolTip ToolTipObject = Img.transform.GetComponent<ToolTip>();
			
			// Each item row has twelve fields at fixed indices 0 to 11; a value of the wrong type
			// at any index makes its cast throw.
			ArrayList Item = (ArrayList)AL[i];
			
			bool Buy = (bool)Item[0]; // czy mozna kupic
			
			string MenuLinkBuy = (string)Item[1]; // link do zakupu, oraz nazwa
			int Level = (int)Item[2]; // czy wymagany jakis poziom
			string Sojusz = (string)Item[3]; // czy wymagany w sojuszu
			
			string TransTitle = (string)Item[4]; // tekst do tlumaczenia
			string Class = (string)Item[5];
			string cTransCost = (string)Item[6];
			int Cost = (int)Item[7];
			int Dtime = (int)Item[8]; // czas do dnia
			string CostType = (string)Item[9];
			
			bool TimerColor = (bool)Item[10];
			int TimeNoRefresh = (int)Item[11];
			
			// For example Cost 1500 with cTransCost Tokeny gives 1,500 {Tokeny} under a culture
			// with comma grouping.
			string TransCost = Cost.ToString("N0")+" {"+cTransCost+"}";
			
			// zmiana nazwy
			Tmp.name = (i+1).ToString()+"."+MenuLinkBuy;
			
			Tmp.Find("Name").GetComponent<UILabel>().text = "{lng_"+Class+"}";
			
			// The icon sprite name is Shop plus the class; it is set only if the atlas has it,
			// otherwise the prefab sprite stays.
			string AV = "Shop"+Class;
			string NewMenu = null;
			string TextTool = "[00FF00]{lng_"+Class+"}[-]\n";
			
			string Desc = Class+"_Desc";
			// The description is added only when a translation for Class_Desc exists.
			if( TranslateExist(Desc) == true ){
				TextTool += "{lng_"+Desc+"}\n";
				STT(Tmp,"Desc","{lng_"+Desc+"}");
			}
			
			// pozostaly czas
			Transform Countdown = Tmp.Find("TimeLeft");
			DayTimeCounter DTC = null;
			// Unity's object-to-bool conversion is false for a missing child, so rows without
			// TimeLeft or its counter skip the countdown.
			if( (bool)Countdown ){
				DTC = Countdown.GetComponent<DayTimeCounter>();
			}
			
			// A positive TimeNoRefresh starts the counter with the day words from the language
			// table; zero or less hides TimeLeft.
			if( TimeNoRefresh > 0 && (bool)DTC ){
				string dday = (string)UC.LNG["Day"];
				string ddays = (string)UC.LNG["Days"];
				DTC.Day = dday;
				DTC.Days = ddays;
				DTC.Set(TimeNoRefresh);
			} else if ( (bool)Countdown ){
				Countdown.SetActive(false);
			}
			
			// NewMenu is still null here, so it always takes MenuLinkBuy, the id BT_BUY later
			// sends.
			if( NewMenu == null ){
				NewMenu = MenuLinkBuy;
			}
			
			// ustawia av 
			if( Img.atlas.GetSprite(AV) != null ){
				Img.spriteName = AV; 
			}
			
			UILabel Koszt = Tmp.Find("Val").GetComponent<UILabel>();
			// Val shows Dtime, not Cost, with CostType as suffix.
			Koszt.text = Dtime.ToString("N0")+" "+CostType;
			
			// A level or alliance requirement shows the Enabled overlay with a tooltip; only the
			// level goes into its text.
			if( Level > 0  || Sojusz != string.Empty){
				
				Tmp.Find("Enabled").gameObject.SetActive(true);
				
				string Required = "{lng_Required}:\n";
				if( Level > 0 ){
					Required += "LVL. "+Level.ToString();
				}
				
				Tmp.Find("Enabled").GetComponent<ToolTip>().SetText(Required);
				
			} else {
				Tmp.Find("Enabled").gameObject.SetActive(false);
			}
			
			Tmp.Find("exp").gameObject.SetActive(false);
			
			// The buy button stays only with no requirement and Buy true; its Type label carries
			// the id BT_BUY reads.
			if( Level == 0 && Sojusz == string.Empty && Buy == true ){
				Tmp.Find("btBuy").name = "btBuy";
				Tmp.Find("btBuy").Find("Type").GetComponent<UILabel>().text = NewMenu;
			} else {
				Tmp.Find("btBuy").gameObject.SetActive(false);
			}
			
			
			Tmp.Find("Koszt").GetComponent<UILabel>().text = TransCost;
			
			// The clone is parented to the grid, its scale reset to 1 and its layer set to the
			// grid's.
			Tmp.transform.parent = G.transform;
			Tmp.localScale = new Vector3(1f,1f,1f);
			Tmp.gameObject.SetActive(true);
			Tmp.gameObject.layer = G.gameObject.layer;
		}
		
		ItemPrefab.gameObject.SetActive(false);
		
		// flagi
		isAfterUpdateData = true;
	}
	
	public override void AfterOpen(){
		
	}
	
	void Update(){
		if( isAfterUpdateData == true){
			AfterUpdateData();
			isAfterUpdateData = false;
		}
	}
	// Pomocnicze
	public void AfterUpdateData(){
		UIGrid G = Grid.GetComponent<UIGrid>();
		G.Reposition();
		
	
		// Moves the scroll view back to the start of the new content.
		UIScrollView SG = Scroll.GetComponent<UIScrollView>();
		SG.ResetPosition();
	}
	
	public void BT_KAT(){
		string Who = UICamera.hoveredObject.transform.name;
		
		// Every bt in the hovered name is removed, so btX requests menu X.
		string Class = Regex.Replace(Who, "bt", string.Empty);
		
		ArrayList L = new ArrayList();
		L.Add("Shop");
		L.Add(Class);
		Send(L,true);
	
	}
	
	public void BT_BUY(){
		Transform Who = UICamera.hoveredObject.transform;
		
		// The hovered object is the buy button itself; its Type child label was set in Open.
		string Sub = Who.Find("Type").GetComponent<UILabel>().text;
		
		ArrayList L = new ArrayList();
		L.Add("Shop");
		L.Add(MENU);
		L.Add(Sub);
		Send(L,true);
	}
}
