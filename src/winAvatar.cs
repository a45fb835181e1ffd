/*
 * Avatar shop window. Open reads the player's class, outfit names and four hex colours from Da[2],
 * and lists each avatar class from Da[3] in a grid, keeping every entry in AvatarsInfo by class.
 * InitAvatar spawns a rotating preview model of the chosen class and paints it through
 * AvatarColorCtrl. It also fills the info labels and the buy, switch and sell buttons from that
 * class's entry. UpdateNav filters the class's skins by the Filtr text, the arrow buttons step
 * through them, and UpdateTorsSkin shows the selected skin and which colour pickers apply. Picker
 * changes update _Colors and repaint the model; the BT_ handlers send requests built from aKlasa,
 * sCiuch1 or the colours.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class winAvatar : WIN
{
    /// <summary>
    /// Preview model instance; InitAvatar replaces it and AfterClose destroys it.
    /// </summary>
    private Transform PlayerShop;
	public Transform Scroll;
	public Transform Grid;
	public Transform ItemPrefab;
	public UIInput Filtr;
 	public UILabel SkinCounter;

    
    /// <summary>
    /// Keyed by the class string at index 0 of each shop entry, with the whole entry as the value.
    /// Hashtable.Add throws if a class appears twice in Da[3].
    /// </summary>
    private System.Collections.Hashtable AvatarsInfo;
	/// <summary>
	/// Outfit names passed to AvatarColorCtrl; UpdateTorsSkin overwrites sCiuch1 with the selected
	/// skin's name.
	/// </summary>
	public string sCiuch1;
	public string sCiuch2;
	/// <summary>
	/// mKlasa is the player's own class from Open; aKlasa is the class being previewed, which the
	/// buy, switch and sell requests send.
	/// </summary>
	public string mKlasa;
	public string aKlasa;
	/// <summary>
	/// Set at the end of Open and cleared by Update on the next frame, so the grid is laid out
	/// after its new items exist.
	/// </summary>
	protected bool isAfterUpdateData;

    private RuntimeAnimatorController DemoPlayerController;
    /// <summary>
    /// Whether each colour slot can be changed for the current model or skin; these flags control
    /// picker visibility and are passed to SetColor.
    /// </summary>
    private bool CanChangeColor1 = true;
    private bool CanChangeColor2 = true;
    private bool CanChangeColor3 = true;
    private bool CanChangeColor4 = true;

    /// <summary>
    /// SKIN_C indexes SKINS, the filtered list, not ALL_SKINS. CIUCH1 names the skin to preselect
    /// whenever UpdateNav rebuilds the list.
    /// </summary>
    private int SKIN_C;
    private string CIUCH1;
    /// <summary>
    /// ALL_SKINS is the skin list at index 9 of the previewed class's entry. SKINS is either that
    /// same list or a filtered copy.
    /// </summary>
    private System.Collections.ArrayList ALL_SKINS = new System.Collections.ArrayList();
    private System.Collections.ArrayList SKINS = new System.Collections.ArrayList();
    /// <summary>
    /// Seconds after each InitAvatar before auto-rotation starts; _TimeDelayRotation counts this
    /// down in Update.
    /// </summary>
    private float TimeDelayRotation = 3;
    private float _TimeDelayRotation;

    private Dictionary<string, uiColorPicker> _Pickers = new Dictionary<string, uiColorPicker>();
    private Dictionary<string, string> _Colors = new Dictionary<string, string>();

    public override void Open(System.Collections.ArrayList Da)
    {
        CanChangeColor1 = true;
        CanChangeColor2 = true;
        CanChangeColor3 = true;
        CanChangeColor4 = true;

        // Both dictionaries are rebuilt on every Open, so the Add calls below do not throw on a
        // repeated Open. Removing the handler before adding it keeps a reopened window from
        // subscribing twice.
        _Pickers = new Dictionary<string, uiColorPicker>();
        _Colors = new Dictionary<string, string>();
        for (int i = 1; i <= 4; i++) {
            var id = "Color"+i;
            var pickerTR = winGO.transform.Find("ColorPicker"+i);
            uiColorPicker thisPicker = pickerTR.GetComponent<uiColorPicker>();
            thisPicker.ID = id;
            thisPicker.onColorChange -= this.OnColorChange;
            thisPicker.onColorChange += this.OnColorChange;
            _Pickers.Add(id, thisPicker);  
            _Colors.Add(id, "FFFFFF");
        }
        
        // Data layout: [0] class, [2] and [3] outfit names, [4] to [7] hex colours; index 1 is not
        // read here.
        System.Collections.ArrayList Data = (System.Collections.ArrayList)Da[2];

        System.Collections.ArrayList Sklepy = (System.Collections.ArrayList)Da[3];

        UIGrid uIG = Grid.GetComponent<UIGrid>();
        CleanGrid(uIG);

        string KlasaGracza = (string)Data[0];
        string Ciuch1 = (string)Data[2];
        string Ciuch2 = (string)Data[3]; 
        string K1 = (string)Data[4]; 
        string K2 = (string)Data[5]; 
        string K3 = (string)Data[6]; 
        string K4 = (string)Data[7];

        mKlasa = KlasaGracza;
        _Colors["Color1"] = K1;
        _Colors["Color2"] = K2;
        _Colors["Color3"] = K3;
        _Colors["Color4"] = K4;

        sCiuch1 = Ciuch1; 
        sCiuch2 = Ciuch2;

        AvatarsInfo = new System.Collections.Hashtable();
        // Each grid item is named by its 1-based position, and its button is renamed "bt<class>"
        // so BT_SHOW_AVATAR can recover the class. If no "Avatar<class>" texture is found, the
        // item keeps the template image.
        for(int i = Sklepy.Count, idx = 0; idx < i; ++idx)
        {
            System.Collections.ArrayList ShopInfo = (System.Collections.ArrayList)Sklepy[idx];
            string AvKlasa = (string)ShopInfo[0];
            AvatarsInfo.Add(AvKlasa,ShopInfo);
            Transform torTR = Add2Grid (uIG, ItemPrefab);
            
            string _img = "Avatar" + AvKlasa;
            Texture2D m_texture = AssetsCtrl.get<Texture2D>("avatar",_img);
            if(m_texture!=null)
            {
                var imgTR = torTR.Find("img");
                if (imgTR!=null)
                {
                    UITexture uiAvaTexture = imgTR.GetComponent<UITexture> ();
                    if (uiAvaTexture!=null) {
                      uiAvaTexture.mainTexture = m_texture;
                    }
                }
            }
            
            torTR.name = (idx+1).ToString();
            Transform btTR = torTR.Find ("bt");btTR.name = "bt" + AvKlasa;
            torTR.gameObject.SetActive (true);
        }
        // The player's own class is previewed first, so the Preview label starts disabled because
        // klasa equals mKlasa.
        InitAvatar(KlasaGracza,Ciuch1,Ciuch2,K1,K2,K3,K4);
        isAfterUpdateData = true;
        ItemPrefab.gameObject.SetActive (false);
    }
    
    private void InitAvatar(string klasa, string ciuch1, string ciuch2, string k1, string k2, string k3, string k4)
    {
        _TimeDelayRotation = TimeDelayRotation;
        CanChangeColor1 = true;
        CanChangeColor2 = true;
        CanChangeColor3 = true;
        CanChangeColor4 = true;
        aKlasa = klasa;
        _Colors["Color1"] = k1;
        _Colors["Color2"] = k2;
        _Colors["Color3"] = k3;
        _Colors["Color4"] = k4;

        Spawner spwn = Spawner.getInstance();
        // The old preview is destroyed at once, leaving one "PlayerShop" object after each call.
        if (PlayerShop != null)
        {
            Object.DestroyImmediate(PlayerShop.gameObject);
        }
        PlayerShop = null;

        CamOnOff(true);
        if (PlayerShop == null)
        {
            GameObject PlayerShopGO = AssetsCtrl.Spawn(klasa);
            PlayerShop = PlayerShopGO.transform;
            // The model is spawned 100 units below the origin and moved, with all its children, to
            // the ShopPlayer layer; CamOnOff enables the ShopCamera alongside it.
            PlayerShop.position = new Vector3(0,-100,0);
        }
        PlayerShop.name = "PlayerShop";
        PlayerShop.gameObject.layer = UnityConstants.Layers.ShopPlayer;
        NGUITools.SetChildLayer(PlayerShop, UnityConstants.Layers.ShopPlayer);

        // Colour-slot permissions come from the model's AvatarColorCtrl; a model without one gets
        // all four pickers disabled.
        AvatarColorCtrl avc = PlayerShop.GetComponent<AvatarColorCtrl>();
        if (avc != null) {
            avc.SetColor(ciuch1, ciuch2, k1, k2, k3, k4);
            CanChangeColor1 = avc.canChangeColor1();
            CanChangeColor2 = avc.canChangeColor2();
            CanChangeColor3 = avc.canChangeColor3();
            CanChangeColor4 = avc.canChangeColor4();
        }
        else
        {
            CanChangeColor1 = false;
            CanChangeColor2 = false;
            CanChangeColor3 = false;
            CanChangeColor4 = false;
        }
        UpdatePickers();

        // The dictionary indexer needs the keys added in Open, so InitAvatar must run after Open.
        // The bare test uses Unity's object truth check, which is false for a destroyed picker.
        if (_Pickers["Color1"])
            _Pickers["Color1"].SetColor(k1);
        if (_Pickers["Color2"])
            _Pickers["Color2"].SetColor(k2);
        if (_Pickers["Color3"])
            _Pickers["Color3"].SetColor(k3);
        if (_Pickers["Color4"])
            _Pickers["Color4"].SetColor(k4);
        
        // The animator controller is loaded once and cached for later previews.
        if (DemoPlayerController==null)
            DemoPlayerController  = AssetsCtrl.get<RuntimeAnimatorController>("animations", "DemoPlayerController");
        PlayerShop.GetComponent<Animator>().runtimeAnimatorController = DemoPlayerController;
        PlayerShop.rotation = Quaternion.Euler(0, -35, 0);
            
        bool isUzywany = klasa!=mKlasa;
        winGO.transform.Find("Preview").GetComponentInChildren<UILabel>().enabled = isUzywany;
        
        PlayerShop.gameObject.SetActive(true);
        // klasa must be a key added in Open. Entry layout: [0] name key, [1] switch, [2] buy, [3]
        // sell visibility, [4] free-from level, [5] cost, [6] strength, [7] hit, [8] required
        // class, [9] skin list.
        System.Collections.ArrayList Ar = (System.Collections.ArrayList)AvatarsInfo[klasa];

        string Nazwa = (string)Ar[0];
        bool Uzywany = (bool)Ar[1];
        bool Kupiony = (bool)Ar[2];
        bool canSell = (bool)Ar[3];
        int Level = (int)Ar[4];
        int Koszt = (int)Ar[5];
        int Strenght = (int)Ar[6];
        int Hit = (int)Ar[7];
        string Wymagania = (string)Ar[8];  
        System.Collections.ArrayList Skins = (System.Collections.ArrayList)Ar[9];  

        UILabel lvlInfo = transform.Find("Info/LVL").GetComponent<UILabel>();
        // A level of 0 or below leaves the label empty; level 10 puts "10" into {lvl}.
        lvlInfo.text = Level > 0 ? ((string)UC.LNG["AvailableForFreeFromLvl"]).Replace("{lvl}",Level.ToString()) : string.Empty;

        UILabel WymaganiaInfo = transform.Find("Info/Wymagania").GetComponent<UILabel>();
        WymaganiaInfo.text = Wymagania != string.Empty ? ((string)UC.LNG["WymaganyAvatar"]).Replace("{Klasa}","{lng_"+Wymagania+"}") : string.Empty;

         // Both {strength} and {stamina} take the strength value. The increase line appears only
         // when hit is higher than strength: strength 3 and hit 5 give "3" in the first line and
         // "5" in the second.
         string Hool_Desc = (string)UC.LNG["Hool_Desc_Actual"];
         Hool_Desc = Hool_Desc.Replace("{strength}",Strenght.ToString());
         Hool_Desc = Hool_Desc.Replace("{stamina}",Strenght.ToString());

         string Hool_Desc_Incrase = Hit > Strenght ? (string)UC.LNG["Hool_Desc_Incrase"] : string.Empty;
         Hool_Desc_Incrase = Hool_Desc_Incrase.Replace("{strength}",Hit.ToString());
         Hool_Desc_Incrase = Hool_Desc_Incrase.Replace("{stamina}",Hit.ToString());

        Transform infTR = transform.Find("Info");
        STT(infTR, "Name", "{lng_"+Nazwa+"}");
        STT(infTR, "Desc",Hool_Desc+"\n"+Hool_Desc_Incrase);

        Transform SwitchTR = infTR.Find("btSwitch");
        Transform BuyTR = infTR.Find("btBuy");
        Transform SellTR = infTR.Find("btSell");
        // Button visibility follows the server flags directly, with no check on the client.
        SwitchTR.gameObject.SetActive(Uzywany);
        BuyTR.gameObject.SetActive(Kupiony);
        SellTR.gameObject.SetActive(canSell);

        if(Kupiony){
        // N0 formats the cost with group separators and no decimals.
        BuyTR.Find("Label").GetComponent<UILabel>().text = Koszt.ToString("N0")+"{Tokeny}";
        }
        
        if(canSell){
        SellTR.Find("Label").GetComponent<UILabel>().text = "{lng_Sell}\n"+Koszt.ToString("N0")+"{Tokeny}";
        }
        // CIUCH1 is set so that UpdateNav preselects the skin passed in.
        ALL_SKINS = Skins;
        CIUCH1 = ciuch1;
        UpdateNav();
        UpdateTorsSkin();
        TranslateAll();
        toFront();
    }
    /// <summary>
    /// With a filter, a skin is kept when its raw name, or its "Skin&lt;name&gt;" translation if
    /// one exists, contains the filter text, ignoring case. For example, "red" keeps "RedShirt".
    /// The selection resets to CIUCH1's position in the result, or to 0 when CIUCH1 is not in it.
    /// </summary>
    public void UpdateNav()
    {
      if(Filtr.value.Length>0)
      {
        SKINS = new System.Collections.ArrayList();
        for (int i = 0; i < ALL_SKINS.Count; i++)
        {
            System.Collections.ArrayList SKIN = (System.Collections.ArrayList)ALL_SKINS[i];
            string SKIN_ = (string)SKIN[0];
            if(SKIN_.ToLower().Contains(Filtr.value.ToLower()))
            {
                SKINS.Add(SKIN);
            }else
            {
                if(TranslateExist("Skin"+SKIN_))
                {
                    string SKIN_T = TranslateIT("Skin"+SKIN_);
                    if(SKIN_T.ToLower().Contains(Filtr.value.ToLower()))
                    {
                        SKINS.Add(SKIN);
                    }
                }
            }
        }
      }else
      {
        // With an empty filter, SKINS refers to the same list object as ALL_SKINS rather than a
        // copy.
        SKINS = ALL_SKINS;
      }

      SKIN_C = 0;
      if (SKINS.Count > 0)
      {
        for (int i = 0; i < SKINS.Count; i++)
        {
            System.Collections.ArrayList SKIN = (System.Collections.ArrayList)SKINS[i];
            string thisSkin = (string)SKIN[0];
            if(thisSkin == CIUCH1)
            {
                SKIN_C = i;
                break;
            }    
        }
      }
      UpdateTorsSkin();
    }
    /// <summary>
    /// Shows or hides the named arrow under the TorsSkins child.
    /// </summary>
    void ActiveDisableSkinArrow(string obj, bool b)
    {
      Transform skinT = transform.Find("TorsSkins");
      Transform arrowT = skinT.Find(obj);
      arrowT.gameObject.SetActive(b);
    }
    /// <summary>
    /// Finds the ShopPlayerView root by name on every call and toggles its ShopCamera.
    /// </summary>
    void CamOnOff(bool b)
    {
        GameObject root = GameObject.Find("ShopPlayerView");
        Transform camera = root.transform.Find("ShopCamera");
        Camera cameraComponent = camera.GetComponent<Camera>();
        cameraComponent.enabled = b;
    }
    void Update () {
		if (isAfterUpdateData) {
			AfterUpdateData ();
			isAfterUpdateData = false;
		}
        // Once the delay runs out, the model turns 20 degrees per second about the vertical axis
        // through the world origin. It stands at x=0 and z=0, so it spins in place.
        _TimeDelayRotation -= Time.deltaTime;
        if (PlayerShop != null && _TimeDelayRotation < 0)
            PlayerShop.RotateAround(Vector3.zero, Vector3.up, 20 * Time.deltaTime);
	}
    /// <summary>
    /// Turns off the shop camera and removes the preview model when the window closes.
    /// </summary>
    public override void AfterClose()
    {
        CamOnOff(false);
        if (PlayerShop != null)
        {
            Object.DestroyImmediate(PlayerShop.gameObject);
            PlayerShop = null;
        }
    }
    public void AfterUpdateData()
	{
		UIGrid uIG = Grid.GetComponent<UIGrid> ();
		uIG.Reposition ();

        UIScrollView scroll = Scroll.GetComponent<UIScrollView>();
        // Resets the scroll view after the reposition so the list starts from its beginning.
        scroll.ResetPosition();
	}
    /// <summary>
    /// Picker callback: stores the hex value under the picker's ID, "Color1" to "Color4", then
    /// repaints the model.
    /// </summary>
    private void OnColorChange(string id, Color col, string hex)
    {
        _Colors[id] = hex;
        OnColorChange();
    }
    /// <summary>
    /// Repaints the current preview with the stored outfit names, colours and per-slot flags;
    /// PlayerShop must exist.
    /// </summary>
    public void OnColorChange()
    {
        
      AvatarColorCtrl avc = PlayerShop.GetComponent<AvatarColorCtrl>();        
      if (avc != null) {
          avc.SetColor(
              sCiuch1,
              sCiuch2,
              _Colors["Color1"], 
              CanChangeColor1,
              _Colors["Color2"], 
              CanChangeColor2,
              _Colors["Color3"], 
              CanChangeColor3,
              _Colors["Color4"], 
              CanChangeColor4
              );
      }
    }
    /// <summary>
    /// Sends ["Avatar", "ChangeColor", c1, c2, c3, c4] with the stored hex strings.
    /// </summary>
    public void BT_CHANGE_COLOR()
    {
      System.Collections.ArrayList Send = new System.Collections.ArrayList();
      Send.Add("Avatar");Send.Add("ChangeColor");
      Send.Add(_Colors["Color1"]);
      Send.Add(_Colors["Color2"]);
      Send.Add(_Colors["Color3"]);
      Send.Add(_Colors["Color4"]);
      
      base.Send(Send,true);
    }
    public void BT_SWITCH_AVATAR()
    {
      string tname = UICamera.hoveredObject.transform.name;

      System.Collections.ArrayList Send = new System.Collections.ArrayList();
      // The request carries aKlasa, the previewed class, not a name taken from the hovered button.
      Send.Add("Avatar");Send.Add("Switch");Send.Add(aKlasa);
      base.Send(Send,true);
    }
    public void BT_BUY_AVATAR()
    {
      string tname = UICamera.hoveredObject.transform.name;
      System.Collections.ArrayList Send = new System.Collections.ArrayList();
      Send.Add("Avatar");Send.Add("Buy");Send.Add(aKlasa);
      base.Send(Send,true);
    }
    public void BT_SELL_AVATAR()
    {
      string tname = UICamera.hoveredObject.transform.name;
      System.Collections.ArrayList Send = new System.Collections.ArrayList();
      Send.Add("Avatar");Send.Add("Sell");Send.Add(aKlasa);
      base.Send(Send,true);
    }
    public void BT_SHOW_AVATAR()
    {
      string tname = UICamera.hoveredObject.transform.name;

      // Only a leading "bt" is stripped, so "btKnight" becomes "Knight". The preview uses Default
      // outfits and keeps the current colours.
      string AvKlasa = Regex.Replace(tname,"^bt",string.Empty);

      InitAvatar(AvKlasa,"Default", "Default", _Colors["Color1"], _Colors["Color2"], _Colors["Color3"], _Colors["Color4"]);
    }

    

    private void UpdateTorsSkin()
    {
      // The skin panel appears only when the class has more than one skin in the unfiltered list.
      bool SkinCout       = ALL_SKINS.Count > 1;
      Transform skinsTR   = transform.Find("TorsSkins");
      skinsTR.gameObject.SetActive(SkinCout);
    
      // With SKIN_C 1 and 5 matches, the counter reads "2 / 5"; with none it reads "-". The left
      // arrow is hidden at the first skin and the right arrow at the last.
      SkinCounter.text = SKINS.Count>0 ? (SKIN_C+1).ToString()+" / "+SKINS.Count : "-";
      ActiveDisableSkinArrow("LeftArrow", SKIN_C > 0);
      ActiveDisableSkinArrow("RightArrow", SKIN_C < SKINS.Count - 1);
      // With no matching skins, the method stops here and the colour flags and pickers keep their
      // previous state.
      if (SKINS.Count <= 0)
         return;

      // Skin entry layout: [0] name, [1] switch visible, [2] buy visible, [3] price, [4] to [7]
      // colour-slot flags.
      System.Collections.ArrayList Skin = (System.Collections.ArrayList)SKINS[SKIN_C];

      string Nazwa      = (string)Skin[0]; 
      bool switch_skin  = (bool)Skin[1]; 
      bool buy_skin     = (bool)Skin[2]; 
      int price         = (int)Skin[3];

      CanChangeColor1 = (bool)Skin[4]; 
      CanChangeColor2 = (bool)Skin[5]; 
      CanChangeColor3 = (bool)Skin[6];
      CanChangeColor4 = (bool)Skin[7]; 
      UpdatePickers();

      // The browsed skin becomes sCiuch1, so the repaint and the skin buy and switch requests use
      // it. The rotation is reset to face the camera, but the rotation delay is not restarted.
      sCiuch1 = Nazwa;
      AvatarColorCtrl avc = PlayerShop.GetComponent<AvatarColorCtrl>();
      if (avc != null) {
          avc.SetColor(
              sCiuch1,
              sCiuch2,
              _Colors["Color1"], 
              CanChangeColor1,
              _Colors["Color2"], 
              CanChangeColor2,
              _Colors["Color3"], 
              CanChangeColor3,
              _Colors["Color4"], 
              CanChangeColor4
              );
      }
      PlayerShop.rotation = Quaternion.Euler(0, -35, 0);

        
      Transform TorsSkinBuyTR = skinsTR.Find("btBuy");
      Transform TorsSkinSwitchTR = skinsTR.Find("btSwitch");
      TorsSkinBuyTR.gameObject.SetActive(buy_skin);
      TorsSkinSwitchTR.gameObject.SetActive(switch_skin);

      // The skin label uses the translation key when one exists, otherwise the raw skin name.
      if(TranslateExist("Skin"+Nazwa)) Nazwa = "{lng_Skin"+Nazwa+"}";
      STT(skinsTR, "Nazwa",  Nazwa);
      if(buy_skin)
      {
        TorsSkinBuyTR.Find("Label").GetComponent<UILabel>().text = price.ToString("N0")+"{Tokeny}";
      }
      TranslateAll();
    }

    public void UpdatePickers()
    {
        if (_Pickers["Color1"])
            _Pickers["Color1"].SetActive(CanChangeColor1);
        if (_Pickers["Color2"])
            _Pickers["Color2"].SetActive(CanChangeColor2);
        if (_Pickers["Color3"])
            _Pickers["Color3"].SetActive(CanChangeColor3);
        if (_Pickers["Color4"])
            _Pickers["Color4"].SetActive(CanChangeColor4);
    }

    public void BT_SKIN_LEFT_ARROW()
    {
      // The index is clamped at both ends, so repeated clicks at an edge just refresh the view.
      if (SKIN_C > 0)
        SKIN_C--;
      UpdateTorsSkin();
    }
    public void BT_SKIN_RIGHT_ARROW()
    {
      if (SKINS.Count - 1 > SKIN_C)
          SKIN_C++;
      
      UpdateTorsSkin();
    }

    public void BT_BUY_TORS_SKIN()
    {
      System.Collections.ArrayList Send = new System.Collections.ArrayList();
      // Sends the previewed class and the selected skin name.
      Send.Add("Avatar");Send.Add("BuySkin1");Send.Add(aKlasa);Send.Add(sCiuch1);
      base.Send(Send,true);
    }
    public void BT_SWITCH_TORS_SKIN()
    {
      System.Collections.ArrayList Send = new System.Collections.ArrayList();
      Send.Add("Avatar");Send.Add("SwitchSkin1");Send.Add(aKlasa);Send.Add(sCiuch1);
      base.Send(Send,true);
    }
}
