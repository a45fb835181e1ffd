/*
 * Builds a shop page where clothing items get colour pickers. Open fills the colour tables,
 * destroys the old rows and clones ItemPrefab per item. Each row gets a stats tooltip, one picker
 * button per offered colour and the requirement overlay. SetAV sets a row's avatar, logo and logo
 * tint from an id and writes that id into the buy button, so Open and BT_COL both decide what
 * BT_BUY sends. Grid layout and scroll reset wait for the next Update, and BT_KAT and BT_BUY send
 * Shop requests.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text.RegularExpressions;

public class winShopOLD : WIN {
		
	public Transform Scroll;
	public Transform Grid;
	public Transform ItemPrefab;
	
	// opened 
	protected bool isAfterUpdateData = false;
	
	/// <summary>
	/// Maps logo sprite plus colour to a logo tint; SetAV falls back to white for keys not listed,
	/// and Open refills it each time.
	/// </summary>
	public Hashtable COLORS_LOGO = new Hashtable();
	
	// ShopMenu
	protected string MENU = string.Empty;
	
	public winShopOLD(){
		
	}
	
	public override void Open(ArrayList Da) {
		
		COLORS_LOGO["TShirtLogoPitBull_White"] = Color.black;
		COLORS_LOGO["TShirtLogoPitBull_Black"] = Color.white;
		COLORS_LOGO["TShirtLogoLonsdale_White"] = Color.black;
		COLORS_LOGO["TShirtLogoDoberman_White"] = Color.black;
		COLORS_LOGO["TShirtLogoAlpha_White"] = Color.black;
		
		
		// Maps colour names from the item data to picker tints; every offered colour must be a key
		// here, since unboxing a missing entry throws.
		Hashtable COLORS_AV = new Hashtable();
		COLORS_AV["White"] = Color.white;
		COLORS_AV["Black"] = Color.black;
		COLORS_AV["Blue"] = Color.blue;
		COLORS_AV["Green"] = Color.green;
		COLORS_AV["Red"] = Color.red;
		COLORS_AV["Yellow"] = Color.yellow;
		
		ArrayList L = (ArrayList)Da[2];
		
		ArrayList AL = (ArrayList)Da[3];
		
		MENU = (string)L[0];
		
		string Msg = (string)L[1];
		
		Transform gmsg = transform.Find("MSG");
		gmsg.GetComponent<UILabel>().text = Msg; 
		
		UIGrid G = Grid.GetComponent<UIGrid>();
		
		int NODES = G.transform.childCount;
		for(int o = 0;o < NODES; o++){
			Transform Node = G.transform.GetChild(o);
			GameObject.Destroy(Node.gameObject);
		}
		
		
		int NEW_ELEMENTS = AL.Count;
		
		for (int i = 0; i < NEW_ELEMENTS; i++) 
		{
			Transform Tmp = Transform.Instantiate(ItemPrefab, new Vector3(0,0,0), Quaternion.identity);
			
			UISprite Avatar = Tmp.Find("av").GetComponent<UISprite>();
			UISprite Logo = Tmp.Find("av_logo").GetComponent<UISprite>();
			
			ToolTip ToolTipObject = Logo.transform.GetComponent<ToolTip>();
			
			ArrayList Item = (ArrayList)AL[i];
			
			// Item fields are class id, level, alliance requirement, class type, title key and
			// cost; Ciuch items add stats at 6 and colours at 7.
			string Class = (string)Item[0];
			int Level = (int)Item[1]; // czy wymagany jakis poziom
			string Sojusz = (string)Item[2]; // czy wymagany w sojuszu
			
			string ClassType = (string)Item[3];
			string TransTitle = (string)Item[4]; // tekst do tlumaczenia
			int Cost = (int)Item[5];
			// No digit grouping here: 300 with title Tokeny gives 300 {Tokeny}.
			string TransCost = Cost.ToString()+" {"+TransTitle+"}";
			
			Tmp.name = (i+1).ToString()+"."+Class;
			
			Transform Cols = Tmp.Find("ColGrid");
			Transform TmpCol = Cols.Find("btColorPrefab");
			TmpCol.gameObject.SetActive(false);
			
			string AV = Class;
			string AV_Logo = null;
			string NewMenu = null;
			string TextTool = "[00FF00]{lng_"+Class+"}[-]\n";
			
			// ustawianie avatara
			if( ClassType == "Ciuch" ){
				ArrayList Statsy = (ArrayList)Item[6];
				int Sila = (int)Statsy[0];
				int Zdrowie = (int)Statsy[1];
				float Krytyczne = (float)Statsy[2];
				float Blok = (float)Statsy[3];
				int Agresja = (int)Statsy[4];
				float Speed = (float)Statsy[5];
				
				
				// A stat adds a tooltip line only when it is positive.
				if( Sila > 0 ){ TextTool += "{lng_Sila}: +"+Sila.ToString()+"\n"; }
				if( Zdrowie > 0 ){ TextTool += "{lng_Zdrowie}: +"+Zdrowie.ToString()+"\n"; }
				if( Krytyczne > 0 ){ TextTool += "{lng_Krytyczne}: +"+Krytyczne.ToString()+"\n"; }
				if( Blok > 0 ){ TextTool += "{lng_Blok}: +"+Blok.ToString()+"\n"; }
				if( Agresja > 0 ){ TextTool += "{lng_Agresja}: +"+Agresja.ToString()+"\n"; }
				if( Speed > 0 ){ TextTool += "{lng_Speed}: +"+Speed.ToString()+"\n"; }
				
				char[] delimiterChars = {'_'};
				// Class must split into at least two parts on underscores, or a[1] is out of
				// range.
				string[] a = Class.Split(delimiterChars);
				AV_Logo = a[0]+"Logo"+a[1];
				AV = a[0]+"White"; // domyslny kolor biel
				
				// tworzy color pickery
				ArrayList Colors = (ArrayList)Item[7];
				int NEW_COLORS = Colors.Count;
				for (int o = 0; o < NEW_COLORS; o++) 
				{
					// A picker id is Class plus colour, e.g. TShirt_PitBull with Black gives
					// TShirt_PitBull_Black; the first colour becomes the row's initial id.
					string TCol = Class+"_"+(string)Colors[o];
					if( NewMenu == null ){NewMenu = TCol;}
					
					Transform TR = Transform.Instantiate(TmpCol, new Vector3(0,0,0), Quaternion.identity);
					TR.gameObject.SetActive(true);
					
					// The index and dot prefix is what BT_COL strips to recover the id.
					TR.name = (o).ToString()+"."+TCol;
					TR.parent = Cols;
					
					
					TR.GetComponent<UISprite>().color = (Color)COLORS_AV[(string)Colors[o]];
					// Default and hover colours equal the tint so hovering keeps the button's
					// colour.
					TR.GetComponent<UIButton>().defaultColor = TR.GetComponent<UISprite>().color;
					TR.GetComponent<UIButton>().hover = TR.GetComponent<UIButton>().defaultColor;
					
					// Repositioned after each clone so the picker grid lays out as it grows.
					Cols.GetComponent<UIGrid>().Reposition();
				}
				 
			}
			
			string Desc = Class+"_Desc";
			if( TranslateExist(Desc) == true ){
				TextTool += "{lng_"+Desc+"}\n";
			}
			
			
			
			ToolTipObject.SetText(TextTool);
			
			if( NewMenu == null ){
				NewMenu = Class;
			}
			
			// Shows the row in its initial id and writes that id into the buy button.
			SetAV( Tmp,NewMenu );
			
			// off/on av-enabled
			if( Level > 0  || Sojusz != string.Empty){
				
				Tmp.Find("Enabled").gameObject.SetActive(true);
				
				string Required = "{lng_Required}:\n";
				// The alliance line comes before the level line in the requirement tooltip.
				if( Sojusz != string.Empty ){
					Required += "{lng_"+Sojusz+"}\n";
				}
				if( Level > 0 ){
					Required += "LVL. "+Level.ToString()+"\n";
				}
				
				Tmp.Find("Enabled").GetComponent<ToolTip>().SetText(Required);
				
			} else {
				Tmp.Find("Enabled").gameObject.SetActive(false);
			}
			Tmp.Find("exp").gameObject.SetActive(false);
			// Without requirements the buy button stays and its Type label is set again to
			// NewMenu.
			if( Level == 0 && Sojusz == string.Empty ){
				Tmp.Find("btBuy").name = "btBuy";
				Tmp.Find("btBuy").Find("Type").GetComponent<UILabel>().text = NewMenu;
			} else {
				Tmp.Find("btBuy").gameObject.SetActive(false);
			}
			
			Tmp.Find("Koszt").GetComponent<UILabel>().text = TransCost;
			
			Tmp.transform.parent = G.transform;
			Tmp.localScale = new Vector3(1f,1f,1f);
			Tmp.gameObject.SetActive(true);
			Tmp.Find("Name").GetComponent<UILabel>().text = "{lng_"+Class+"}";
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
		
	
		UIScrollView SG = Scroll.GetComponent<UIScrollView>();
		SG.ResetPosition();
	}
	
	public void BT_KAT(){
		string Who = UICamera.hoveredObject.transform.name;
		
		string Class = Regex.Replace(Who, "bt", string.Empty);
		
		ArrayList L = new ArrayList();
		L.Add("Shop");
		L.Add(Class);
		Send(L,true);
	
	}
	
	public void BT_BUY(){
		Transform Who = UICamera.hoveredObject.transform;
		
		string Sub = Who.Find("Type").GetComponent<UILabel>().text;
		
		ArrayList L = new ArrayList();
		L.Add("Shop");
		L.Add(MENU);
		L.Add(Sub);
		Send(L,true);
	}
	
	public void BT_COL(){
		Transform Who = UICamera.hoveredObject.transform;
		
		// A picker's parent is ColGrid, whose parent is the item row.
		Transform Item = Who.parent.parent;
		
		string Col = Who.name;
		// Removes one or two digits followed by a dot, e.g. 0.TShirt_PitBull_Black becomes
		// TShirt_PitBull_Black.
		Col = Regex.Replace(Col, @"[0-9]{1,2}\.", string.Empty);
		SetAV(Item,Col);
	}
	
	/// <summary>
	/// An id "A_B_C" gives avatar "ShopAC", logo "ALogoB" and tint key "ALogoB_C". For example,
	/// TShirt_PitBull_Black gives ShopTShirtBlack and a white logo per the table. An id with
	/// two parts, a class with no colours, shows it in white.
	/// </summary>
	public void SetAV(Transform Item, string id){
		
		char[] delimiterChars = {'_'};
		string[] a = id.Split(delimiterChars);
		string AV = id;
		string AV_Logo = null;
		string AV_Color = null;
		
		// An id without an underscore keeps its name and gets no logo.
		if( a.Length > 1 ){
			AV_Color = a.Length > 2 ? a[2] : "White";
			AV = a[0]+AV_Color;
			AV_Logo = a[0]+"Logo"+a[1];
		}
		
		AV = "Shop"+AV;
		
		UISprite Avatar = Item.Find("av").GetComponent<UISprite>();
		UISprite Logo = Item.Find("av_logo").GetComponent<UISprite>();
		Transform btBuy = Item.Find("btBuy");
		// Writing the id here makes a colour choice change what BT_BUY sends.
		btBuy.Find("Type").GetComponent<UILabel>().text = id;
		
		// ustawia av 
		if( Avatar.atlas.GetSprite(AV) != null ){
			Avatar.spriteName = AV; 
		}
		
		// ustawia logo
		if( AV_Logo != null ){
			if(  Logo.atlas.GetSprite(AV_Logo) != null ){
				Logo.spriteName = AV_Logo;
				
				string ColorKey = AV_Logo+"_"+AV_Color;
				Color C = Color.white;
				// The Hashtable indexer returns null for a missing key, so white stays.
				if( COLORS_LOGO[ColorKey] != null ){
					C =  (Color)COLORS_LOGO[ColorKey];
				}
				Logo.color = C;
			} 
		}
	}
}
