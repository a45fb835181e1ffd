/*
 * Drives the in-game HUD for the main menu and world scenes, and acts as its single access point
 * through a static instance. Awake records the instance and the loading panel, and Start caches
 * every HUD child by path and hides the templates and pop-ups. After each scene load,
 * OnLevelWasLoaded picks which GUI to show, and InitBottomGui resets the bottom bar. Network
 * handlers then push values in through the Set*, Update* and Add* methods. Update reads keyboard
 * state each frame, and the BT_* and Use* handlers turn clicks into connection calls or window
 * commands.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class GUIGameController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and returned by getInstance, so callers that run before this object's Awake get
	/// null.
	/// </summary>
	private static GUIGameController instance = null;
	
	private UltraConnection UC;
	private GUIWindowsCtrl GUIWC;
	
	private UIProgressBar ExpProgress;
	private UIProgressBar HPProgress;
	private UIProgressBar AGProgress;
	private UILabel ExpLabel;
	private UILabel AGLabel;
	
	private Transform Gratulacje;
	
	private UISprite DopZdrowie;
	private UISprite DopAtak;
	private UISprite DopObrona;
	private UISprite DopSpeed;
	private UISprite RedFlare;
	
	private UILabel WorldName;
	
	/// <summary>
	/// Static so other components can read the current world size set by initMiniMap without a
	/// reference to this object.
	/// </summary>
	public static int World_Width;
	public static int World_Height;
	
	private UITextList GameLog;
	private ChatCtrl Chat;
	
	private GameObject TloGUI;
	private GameObject MainGUI;
	public GameObject BottomGUI;

	private GameObject Loading;
	
	private GameObject BS;
	private GameObject DragBron;
	private GameObject Spray;
	
	//Waluty
	private UILabel Kasa;
	private UILabel Tokeny;
	private UILabel Gold;
	private GameObject Rank;
	//Waluty w GUI Main
	private UILabel MainKasa;
	private UILabel MainTokeny;
	private UILabel MainGold;
	
	private GameObject WinSay;
	
	private HPPCtrl HPPC;
	
	/// <summary>
	/// Last value passed to SetAG; TestOnOffCios compares attack costs against it every frame.
	/// </summary>
	private float Agresja;
	
	private UILabel Zegar;
	
	public Transform MiniMapPrefab;
	
	private Transform Wynik;
	private Transform WynikPro;
	private Transform WynikSides;
	
	DayTimeCounter PremiumKasa;
	DayTimeCounter PremiumPD;
	DayTimeCounter PremiumTR;
	
	private Transform BT_T1v1;
	private Transform BT_F1v1;
	
	private Transform DailyChallenge;
	
	private bool FriendlyFire = true;
	
	public bool KeybordEnabled = true;
	
	private UIInput UII;
	
	private bool IsWorld;
	
	private Transform WorldQuest;
	
	public static GUIGameController getInstance()
	{
		return instance;
	}
	
	private Transform TopPolice;
	/// <summary>
	/// Next quick-info ID, starting at 1; AddQuickInfo uses it once per item and then increments
	/// it, so IDs grow with insertion order and the grid sort can put newest first.
	/// </summary>
	private int QIID = 1;
    #region SFX Controller

    /*
     * Sfx Sound Controller
     */
    public bool isSfxSoundEnabled()
    {
        bool isSfxEnabled = true;
        // GetInt returns 0 for a key that was never saved, so sounds count as enabled until
        // SfxSoundEnabled(false) stores 2.
        int m_isSfxSoundEnabled = PlayerPrefs.GetInt("SfxSounds");

        if (m_isSfxSoundEnabled == 2)
        {
            isSfxEnabled = false;
        }

        return isSfxEnabled;
    }

    public void SfxSoundEnabled(bool b)
    {

        // Stores 2 for off and 1 for on; isSfxSoundEnabled treats only 2 as off.
        if (b == false)
        {
            PlayerPrefs.SetInt("SfxSounds", 2);
        }
        else
        {
            PlayerPrefs.SetInt("SfxSounds", 1);
        }
    }
    #endregion

    void Awake()
	{
		// Done in Awake rather than Start so getInstance and LoadingActive work for objects whose
		// Start runs before this one's.
		instance = this;
		
		Loading = transform.Find("Loading").gameObject;
	}
	
	// Use this for initialization
	void Start ()
	{
		// Every Find below expects the named child to exist; a renamed or missing child gives null
		// and fails on the next member access.
		UC = UltraConnection.getInstance ();
		GUIWC = GUIWindowsCtrl.getInstance ();
		
		BottomGUI 	= transform.Find("BottomGUI").gameObject;
		MainGUI 	= transform.Find("MainGUI").gameObject;
		TloGUI 		= transform.Find("TloGUI").gameObject;
		
		Transform qicp = BottomGUI.transform.Find("QuickInfoPrefab");
		// The quick-info and promo prefabs live inside the HUD as hidden templates that
		// AddQuickInfo and Promo clone.
		qicp.SetActive(false);
		
		Transform popro = BottomGUI.transform.Find("PromoPrefab");
		popro.SetActive(false);
		
		MainKasa = MainGUI.transform.Find("Kasa").GetComponent<UILabel>();
		MainTokeny = MainGUI.transform.Find("Tokeny").GetComponent<UILabel>();
		MainGold = MainGUI.transform.Find("Gold").GetComponent<UILabel>();
		
		Kasa = BottomGUI.transform.Find("Kasa").GetComponent<UILabel>();
		Tokeny = BottomGUI.transform.Find("Tokeny").GetComponent<UILabel>();
		Gold = BottomGUI.transform.Find("Gold").GetComponent<UILabel>();
		
		ExpProgress = transform.Find("BottomGUI").transform.Find("ProgressExp").GetComponent<UIProgressBar>();
		HPProgress = transform.Find("BottomGUI").transform.Find("ProgressHP").GetComponent<UIProgressBar>();
		AGProgress = transform.Find("BottomGUI").transform.Find("ProgressAG").GetComponent<UIProgressBar>();
		
		ExpLabel = transform.Find("BottomGUI").transform.Find("ExpLabel").GetComponent<UILabel>();
		AGLabel = transform.Find("BottomGUI").transform.Find("AGLabel").GetComponent<UILabel>();
		
		//Gratulacje
		DailyChallenge = transform.Find("BottomGUI").transform.Find("DailyChallenge");
		DailyChallenge.gameObject.SetActive(false);
		
		Gratulacje = transform.Find("BottomGUI").transform.Find("Gratulacje");
		Gratulacje.gameObject.SetActive(false);
		
		WorldQuest = transform.Find("BottomGUI").transform.Find("WorldQuest");
		WorldQuest.gameObject.SetActive(false);
		
		TopPolice = transform.Find("BottomGUI").transform.Find("TopPolice");
		TopPolice.gameObject.SetActive(false);
		
		Transform wipp = BottomGUI.transform.Find("WorldInfoPrefab");
		wipp.SetActive(false);
		
		// Bars start empty until the first SetEXP, SetHP and SetAG calls arrive.
		ExpProgress.value = 0f;
		HPProgress.value = 0f;
		AGProgress.value = 0f;
		
		DopAtak = transform.Find("BottomGUI").transform.Find("DopAtak").transform.Find("Progress").GetComponent<UISprite>();
		DopObrona = transform.Find("BottomGUI").transform.Find("DopObrona").transform.Find("Progress").GetComponent<UISprite>();
		DopZdrowie = transform.Find("BottomGUI").transform.Find("DopZdrowie").transform.Find("Progress").GetComponent<UISprite>();
		DopSpeed = transform.Find("BottomGUI").transform.Find("DopSpeed").transform.Find("Progress").GetComponent<UISprite>();
		RedFlare = transform.Find("BottomGUI").transform.Find("RedFlare").transform.Find("Progress").GetComponent<UISprite>();
		
		BS = transform.Find("BlackScreen").gameObject;
		
		DragBron = transform.Find("BottomGUI").transform.Find("DragBron").gameObject;
		Spray = transform.Find("BottomGUI").transform.Find("Spray").gameObject;

		Rank = transform.Find("BottomGUI").transform.Find("Rank").gameObject;
		
		HPPC = transform.Find("BottomGUI").transform.Find("HPP").GetComponent<HPPCtrl>();
		
		WinSay = transform.Find("BottomGUI").transform.Find("WinSay").gameObject;
		WinSay.SetActive(false);
		
		WorldName = transform.Find("BottomGUI").transform.Find("WorldName").GetComponent<UILabel>();
		WorldName.text = string.Empty;
		
		GameLog = transform.Find("BottomGUI").transform.Find("GameLog").GetComponent<UITextList>();
		
		Chat = transform.Find("BottomGUI").transform.Find("Chat").GetComponent<ChatCtrl>();
		
		Zegar = BottomGUI.transform.Find("Zegar").GetComponent<UILabel>();
		
		Wynik = BottomGUI.transform.Find("Wynik");
		Wynik.gameObject.SetActive(false);
		WynikPro = BottomGUI.transform.Find("WynikPro");
		WynikPro.gameObject.SetActive(false);
		WynikSides = BottomGUI.transform.Find("WynikSides");
		WynikSides.gameObject.SetActive(false);
		
		PremiumKasa = BottomGUI.transform.Find("PremiumKasa").GetComponent<DayTimeCounter>();
		PremiumKasa.gameObject.SetActive(false);

		PremiumPD = BottomGUI.transform.Find("PremiumPD").GetComponent<DayTimeCounter>();
		PremiumPD.gameObject.SetActive(false);
		
		PremiumTR = BottomGUI.transform.Find("PremiumTR").GetComponent<DayTimeCounter>();
		PremiumTR.gameObject.SetActive(false);
		
		UII = WinSay.GetComponent<UIInput>();
		
		BT_T1v1 = BottomGUI.transform.Find("BT_T1v1");
		BT_F1v1 = BottomGUI.transform.Find("BT_F1v1");
		
		UIGrid g = BottomGUI.transform.Find("QuickInfoGridContainer").Find("QuickInfoGrid").GetComponent<UIGrid>();
		// Makes the quick-info grid use QuickInfo_CustomSort, so the newest item is listed first.
		g.onCustomSort = QuickInfo_CustomSort;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// With a cost of 0 the overlay turns on only while the stored Agresja is negative; for
		// example, Agresja -1 shows all four overlays and Agresja 0 hides them.
		TestOnOffCios("Atak2", 0f);
		TestOnOffCios("Atak3", 0f);
		TestOnOffCios("Atak4", 0f);
		TestOnOffCios("Atak5", 0f);
		
		bool anyWindowOpen = GUIWindowsCtrl.getInstance().isAnyWindowOpened;
		
		// Keyboard game input is on only when no window is open, the chat is inactive and the say
		// box is hidden.
		KeybordEnabled = !anyWindowOpen;
		
		if(Chat.isActive()){KeybordEnabled = false;}
		if(KeybordEnabled && WinSay.activeSelf){KeybordEnabled = false;}
		
		// Return opens an empty, focused say box on the first press and sends its trimmed text on
		// the second; it works only in the world and not while chat or a window is open.
		if(Input.GetKeyDown(KeyCode.Return) && IsWorld && !Chat.isActive() && !anyWindowOpen)
		{
			if(!WinSay.activeSelf)
			{
				WinSay.SetActive(true);
				UII.isSelected = true;
				UII.value = string.Empty;
			}
			else
			{
				WinSay.SetActive(false);
				UC.NCW.Send(PID.Chat,new ArrayList{(Int16)100,UII.value.Trim()});
			}
		}
		
		// Stats show while Tab is held; on release all three stat window variants are closed,
		// since any of them may be the one that opened.
		if(Input.GetKeyDown(KeyCode.Tab))
		{
			GUIWC.OnClickWinWorldStat();
		}
		if (Input.GetKeyUp(KeyCode.Tab))
		{
			GUIWC.CloseWindow("winWorldStat1");
			GUIWC.CloseWindow("winWorldStat2");
			GUIWC.CloseWindow("winWorldStatSides");
		}
		
		// N is ignored while a UI input has focus, so typing the letter into a text field does not
		// open emotes.
		if(!UICamera.inputHasFocus && Input.GetKeyDown(KeyCode.N))
		{
			ClickEmotes();
		}

	}
	void OnLevelWasLoaded(int level)
	{
		// Me.WID is reset on every scene load, before the branches below choose what to show.
		Me.WID = 0;
		
		Debug.Log("==================== >>> OnLevelWasLoaded: "+level);
		
		if(level == -1)
		{
			CloseMainGui ();
			IsWorld = true;
			InitBottomGui(IsWorld);
		}
		// Returning to the empty scene shows the main GUI, closes the world stat and respawn
		// windows, clears spawned objects and asks the server for GUI init data.
		if(level == UnityConstants.Scenes.empty)
		{
			InitMainGui();
			IsWorld = false;
			InitBottomGui(IsWorld);
			
			GUIWC.CloseWindow("winWorldStat1");
			GUIWC.CloseWindow("winWorldStat2");
			GUIWC.CloseWindow("winWorldStatSides");
			GUIWC.CloseWindow("winRespawn");
			
			Spawner.getInstance().clean();
			
			UC.SendInitGUI();
		}
		if(level == 2)
		{
			UC.DisconnectFromServer();
		}
	}
	
	public  void InitCzyszczenie()
	{
		// Loading the empty scene triggers OnLevelWasLoaded, which rebuilds the main GUI.
		Application.LoadLevel(UnityConstants.Scenes.empty);
	}
	
	public void InitMainGui()
	{
		MainGUI.SetActive(true);
		TloGUI.SetActive(true);
		
		// Turns {lng_...} tokens in every label under MainGUI into text from UC.LNG before the GUI
		// is shown.
		TranslateGO(MainGUI);
		
		if(onMainGUIShow != null)
		{
				onMainGUIShow(true);
		}
	}
	public void CloseMainGui()
	{
		MainGUI.SetActive(false);
		TloGUI.SetActive(false);
		
		if(onMainGUIShow != null)
		{
			onMainGUIShow(false);
		}
	}
	
	/// <summary>
	/// Static event raised with true when the main GUI is shown and false when it is hidden; it is
	/// null until something subscribes.
	/// </summary>
	public static Action<bool> onMainGUIShow;
	
	
	public void InitBottomGui(bool isWorld)
	{
		// Each of the three premium counters gets the same singular and plural day words from
		// UC.LNG.
		PremiumKasa.Day = (string)UC.LNG["Day"];
		PremiumKasa.Days = (string)UC.LNG["Days"];
		
		PremiumPD.Day = (string)UC.LNG["Day"];
		PremiumPD.Days = (string)UC.LNG["Days"];
		
		PremiumTR.Day = (string)UC.LNG["Day"];
		PremiumTR.Days = (string)UC.LNG["Days"];
		
		BottomGUI.SetActive(true);
		
		// The exit button appears only inside a world.
		BottomGUI.transform.Find("BT_Exit").gameObject.SetActive(isWorld);

		Transform x = transform.Find("MiniMap");
		// DestroyImmediate rather than Destroy so that the MiniMap child is gone before any later
		// Find in the same frame looks for it.
		if(x != null){DestroyImmediate(x.gameObject);}
		
		WorldQuest.SetActive(false);
		TopPolice.SetActive(false);
		
		// Clock, world name, score panels and world-info buttons from the previous scene are
		// cleared so nothing stale stays on screen.
		SetZegar(string.Empty,"000000");
		SetWorldName(string.Empty);
		Wynik.gameObject.SetActive(false);
		WynikPro.gameObject.SetActive(false);
		WynikSides.gameObject.SetActive(false);
		
		NGUITools.DestroyChildren(BottomGUI.transform.Find("WorldInfoGrid").Find("Grid"));
		
		if(isWorld)
		{
			// In a world, all windows are closed before SendWorldInit asks for world data.
			GUIWC.CloseAllWindows();
			
			UC.SendWorldInit();
		}

		// Translation runs last, over labels that the steps above may have reset.
		TranslateGO(BottomGUI);
	}
	public void CloseBottomGui()
	{
		BottomGUI.SetActive(false);
		
		Transform x = transform.Find("MiniMap");
		if(x != null){DestroyImmediate(x.gameObject);}
	}
	
	public void initMiniMap(int width, int height)
	{
		World_Width = width;
		World_Height = height;
		
		Transform x = transform.Find("MiniMap");
		if(x != null){DestroyImmediate(x.gameObject);}
		
		// Any previous minimap has already been destroyed, so a single child named "MiniMap"
		// exists, which CloseBottomGui and InitBottomGui can find again.
		x = Instantiate(MiniMapPrefab, MiniMapPrefab.position, Quaternion.identity);
       	x.parent = transform;
		x.localScale = new Vector3(1f, 1f, 1f);
		x.name = "MiniMap";
		
	    NJGMap map = x.GetComponent<NJGMap>();
		// The NJGMap component may be on the clone's root or on one of its children.
		if(map == null)
		{
			map = x.GetComponentInChildren<NJGMap>();
		}
		
	    if (map)
	    {
	        map.setBoundsManually = true;
	        // Bounds span the world size with a fixed height of 30, and the centre uses integer
	        // halves; for example, width 101 and height 60 give a centre of (50, 0, 30).
	        map.customBounds = new Vector3(width, 30, height);
	        map.customBoundsCenter = new Vector3(width/2, 0, height/2);
	    }
	}
	
	public void initTopPolice(bool show)
	{
		TopPolice.SetActive(show);
	}
	
	public void SendLogout()
	{
		UC.SendLogout();
	}
	
	public void SetWaluta(long K, int T, int G)
	{
		// N0 adds group separators and no decimals under the current culture, for example 1234567
		// becomes 1,234,567, and then appends the literal bracketed name.
		Kasa.text = K.ToString("N0")+" {Kasa}";
		Tokeny.text = T.ToString("N0")+" {Tokeny}";
		Gold.text = G.ToString("N0")+" {Gold}";
		
		MainKasa.text = K.ToString("N0")+" {Kasa}";
		MainTokeny.text = T.ToString("N0")+" {Tokeny}";
		MainGold.text = G.ToString("N0")+" {Gold}";
	}
	
	//Loading
	public void LoadingActive(bool a)
	{
		// Name, percent and picture are cleared every time, so a new loading phase starts blank
		// until LoadingUpdate fills it.
		Loading.transform.Find("Nazwa").GetComponent<UILabel>().text = string.Empty;
		Loading.transform.Find("Procent").GetComponent<UILabel>().text = string.Empty;
		Loading.transform.Find("Screen").GetComponent<UISprite>().gameObject.SetActive(false);
		
		Loading.SetActive(a);
	}
	
	public void LoadingUpdate(string nazwa, float p = -1)
	{
		// The default p of -1 leaves the percent empty; p 0.456 gives Mathf.Round(45.6) = 46,
		// shown as "46%".
		string pp = p >= 0f ? Mathf.Round(p*100f)+"%" : string.Empty;
		
		string resSpriteName = "Loader_"+nazwa;
		UISprite s = Loading.transform.Find("Screen").GetComponent<UISprite>();
		// The screen picture is switched only when the atlas has a "Loader_" sprite for this name;
		// otherwise it keeps the state LoadingActive left.
		if(s.atlas.GetSprite(resSpriteName) != null)
		{
			s.spriteName = resSpriteName;
			s.gameObject.SetActive(true);
		}
		
		
		Loading.transform.Find("Nazwa").GetComponent<UILabel>().text = nazwa;
		Loading.transform.Find("Procent").GetComponent<UILabel>().text = pp;
	}


	
	//Ustaw poziom doświadczenia
	public void SetEXP(float LVL, float PD, float PDmax, int POZ, int POZ_CHANGE)
	{
		// For example, PD 250 and PDmax 1000 give a bar at 0.25 and the label "LVL.5  250/1000"
		// for LVL 5.
		float p = PD/PDmax;
		
		ExpProgress.value = p;
		ExpLabel.text = "LVL."+(int)LVL+"  "+(int)PD+"/"+(int)PDmax;
		
		
		
		Rank.transform.Find("Val").GetComponent<UILabel>().text = POZ.ToString()+" ("+POZ_CHANGE.ToString()+")";
		
		UISprite s = Rank.GetComponent<UISprite>();
		// The arrow follows the sign of the rank change: up for a gain, down for a loss, "none"
		// for no change.
		if(POZ_CHANGE > 0){s.spriteName = "arrowRank_up";}
		else if(POZ_CHANGE < 0){s.spriteName = "arrowRank_down";}
		else{s.spriteName = "none";}
	}
	//Ustaw wartosc HP Paska
	public void SetHP(float hp)
	{
		// hp is on a 0–100 scale; for example, 75 fills the bar to 0.75.
		float pp = hp/100f;
		HPProgress.value = pp;
	}
	//Ustaw wartosc AG Paska
	public void SetAG(float A, float MaxAgresja)
	{
		Agresja = A;
		float pp = Agresja/MaxAgresja;
		
		AGProgress.value = pp;
		
		AGLabel.text = ((int)Agresja)+"/"+((int)MaxAgresja);
	}
	
	public void SetDopZdrowie(int Server, int Val, float c, float ct)
	{
		// The cooldown timer restarts only when Server is positive, while the count label is
		// updated every time; the three methods below follow the same rule.
		if(Server > 0){DopZdrowie.GetComponent<SimpleTimer>().Set(c,ct);}
		DopZdrowie.parent.transform.Find("Val").GetComponent<UILabel>().text = Val.ToString();
	}
	public void SetDopAtak(int Server, int Val, float c, float ct)
	{
		if(Server > 0){DopAtak.GetComponent<SimpleTimer>().Set(c,ct);}
		DopAtak.parent.transform.Find("Val").GetComponent<UILabel>().text = Val.ToString();
	}
	public void SetDopObrona(int Server, int Val, float c, float ct)
	{
		if(Server > 0){DopObrona.GetComponent<SimpleTimer>().Set(c,ct);}
		DopObrona.parent.transform.Find("Val").GetComponent<UILabel>().text = Val.ToString();
	}
	public void SetDopSpeed(int Server, int Val, float c, float ct)
	{
		if(Server > 0){DopSpeed.GetComponent<SimpleTimer>().Set(c,ct);}
		DopSpeed.parent.transform.Find("Val").GetComponent<UILabel>().text = Val.ToString();
	}
	public void SetPassive(int Server, int p, int PassiveTime, int PassiveTimeMax, int PassiveRespawnTime, int PassiveRespawnTimeMax)
	{
		// p picks the slot, so p 2 works on the child "Passive2".
		Transform content = transform.Find("BottomGUI").transform.Find("Passive"+p);
		if(Server > 0)
		{
			Transform BW = content.Find("BW");
			// Times arrive in milliseconds and are turned into seconds, so 1500 becomes 1.5.
			BW.GetComponent<SimpleTimer>().Set(intT2floatT(PassiveTime),intT2floatT(PassiveTimeMax));
			
			Transform Show = content.Find("Show");
			Show.GetComponent<SimpleTimer>().Set(intT2floatT(PassiveRespawnTime),intT2floatT(PassiveRespawnTimeMax));
		}
	}
	public void SetRedFlare(int Server, int Val, int MaxVal)
	{
		RedFlare.parent.transform.Find("Val").GetComponent<UILabel>().text = Val.ToString()+" / "+MaxVal.ToString();
	}
	public void SetSpray(int Val)
	{
		Spray.transform.Find("Val").GetComponent<UILabel>().text = Val.ToString();
	}
	
	
	public void BlackScreen(bool s)
	{
		BS.SetActive(s);
	}
	
	public void SetZegar(string s, string col)
	{
		// Wraps the text in an NGUI colour tag; col is a hex colour without '#'.
		Zegar.text = "["+col+"]"+s+"[-]";
	}
	
	public void SetWynikPro(int TimeLeft, string Kolor, string SNAME1, string SNAME2, int PKT1, int PKT2, string FLAG1, string FLAG2)
	{
		WynikPro.gameObject.SetActive(true);
		
		WynikPro.Find("SNAME1").GetComponent<UILabel>().text = SNAME1;
		WynikPro.Find("SNAME2").GetComponent<UILabel>().text = SNAME2;
		
		WynikPro.Find("PKT1").GetComponent<UILabel>().text = PKT1.ToString();
		WynikPro.Find("PKT2").GetComponent<UILabel>().text = PKT2.ToString();
		
		// TimeLeft is in milliseconds; for example, 125000 becomes 2 minutes 5 seconds and is
		// shown as "02:05".
		TimeSpan t = TimeSpan.FromMilliseconds( (double)TimeLeft );
		string resTime = string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
		WynikPro.Find("ZEGAR").GetComponent<UILabel>().text = "["+Kolor+"]"+resTime+"[-]";
		
		string img_url1 = "https://www.gamehost.example/av/"+FLAG1;
		string img_url2 = "https://www.gamehost.example/av/"+FLAG2;
		
		Transform t1Img = WynikPro.Find("FLAG1");
		AvatarImg av1 = t1Img.GetComponent<AvatarImg>();
		// The image component is added on first use, then read back so av1 is never null below.
		if(av1 == null)
		{
			t1Img.gameObject.AddComponent<AvatarImg>();
			av1 = t1Img.GetComponent<AvatarImg>();
		}
		
		// SetUrl is called only when the address changes, so repeated score updates do not reload
		// the same flag.
		if(av1.url != img_url1)
		{
			av1.SetUrl(img_url1);
		}
		
		Transform t2Img = WynikPro.Find("FLAG2");
		AvatarImg av2 = t2Img.GetComponent<AvatarImg>();
		if(av2 == null)
		{
			t2Img.gameObject.AddComponent<AvatarImg>();
			av2 = t2Img.GetComponent<AvatarImg>();
		}
		if(av2.url != img_url2)
		{
			av2.SetUrl(img_url2);
		}
	}
	
	public void SetWynikSides(ArrayList D)
	{
		// All four name and point slots are blanked first, so entries missing from D do not keep
		// old values.
		for(int i=0; i<4;i++)
		{
			WynikSides.Find("NAME"+(i+1)).GetComponent<UILabel>().text = string.Empty;
			WynikSides.Find("PKT"+(i+1)).GetComponent<UILabel>().text = string.Empty;
		}
		
		WynikSides.gameObject.SetActive(true);
		
		int max = D.Count;
		for(int i=0; i<max;i++)
		{
			// Each entry of D is an ArrayList of [name string, points int], filling slots
			// NAME1/PKT1 onward in order.
			ArrayList A = (ArrayList)D[i];
			string name = (string)A[0];
			int pkt = (int)A[1];
			
			WynikSides.Find("NAME"+(i+1)).GetComponent<UILabel>().text = name;
			WynikSides.Find("PKT"+(i+1)).GetComponent<UILabel>().text = pkt.ToString();
		}
	}
	
	public void SetDragBron(string type, int count)
	{
		UISprite s = DragBron.GetComponent<UISprite>();
		s.spriteName = type;
		
		DragBron.transform.Find("Val").GetComponent<UILabel>().text = count.ToString();
		
		// The weapon slot is hidden when count is zero or below.
		bool a = count > 0;
		DragBron.SetActive(a);
	}
	
	public bool AtakIsAvailable(string id)
	{
		// A missing slot counts as not available instead of throwing.
		if(transform.Find("BottomGUI").transform.Find(id) == null){return false;}
		
		UISprite Pasek = transform.Find("BottomGUI").transform.Find(id).transform.Find("Pasek").GetComponent<UISprite>();
		return Pasek.GetComponent<SimpleTimer>().isAvailable();
	}
	public void SetAtakTime(string id, int time)
	{
		// Calls for slots that are missing or inactive are ignored.
		if( transform.Find("BottomGUI").transform.Find(id) == null || !transform.Find("BottomGUI").transform.Find(id).gameObject.activeSelf ) {return;}
		
		UISprite Pasek = transform.Find("BottomGUI").transform.Find(id).transform.Find("Pasek").GetComponent<UISprite>();
		// Current and maximum are both set to the full time in seconds, so the cooldown starts
		// from the beginning.
		Pasek.GetComponent<SimpleTimer>().Set(intT2floatT(time),intT2floatT(time));
	}
	
	public void AddGameLog(string s)
	{
		GameLog.Add(s);
	}
	
	public ChatCtrl getChat()
	{
		return Chat;
	}
	
	public void TestOnOffCios(string id, float ZuzywaAgresji)
	{
		// The overlay is shown when the attack needs more than the stored Agresja; for example,
		// cost 30 with Agresja 20 shows it.
		bool a = ZuzywaAgresji > Agresja;
		transform.Find("BottomGUI").transform.Find(id).transform.Find("OnOff").gameObject.SetActive(a);
	}
	
	public void SetHPP(float v)
	{
		HPPC.Set(v);
	}
	
	public void SetGratulacje(string s)
	{
		UILabel ll = Gratulacje.GetComponent<UILabel>();
		ll.text = Translate(s);
		
		Gratulacje.gameObject.SetActive(true);
		// Hides the message after 5 seconds; a new message starts the delay again.
		StopCoroutine("ClearGratulacje");
		StartCoroutine("ClearGratulacje", 5f);
	}
	public IEnumerator ClearGratulacje(float delay)
	{
		yield return new WaitForSeconds(delay);
		Gratulacje.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Converts milliseconds to seconds; for example, 2500 becomes 2.5.
	/// </summary>
	public float intT2floatT(int ti)
	{
		float tm = ti;
		tm = (tm/1000f);
		
		return tm;
	}
	
	public string Translate(string s)
	{
		// Captures the key in tokens like {lng_Key}; for example, with UC.LNG["Win"] set to
		// "Victory", "{lng_Win}!" becomes "Victory!".
		Regex regex = new Regex(@"{lng_([a-zA-Z0-9_]*)}");
		foreach(Match m in regex.Matches(s))
		{
			string m0 = m.Value;
			string m1 = m.Groups[1].Value;
			
			string t = TranslateIT(m1);
			
			// Replaces every occurrence of this token, so a key repeated in the text is looked up
			// again for each match and gives the same result.
			s = Regex.Replace(s, m0, t);
		}
		
		
		return s;
	}
	public string TranslateIT(string s)
	{
		// An unknown key gives back the bare key, so its token is still removed from the text.
		if(UC.LNG[s] == null){return s;}
		
		return (string)UC.LNG[s];
	}
	public void SetWorldName(string name)
	{
		WorldName.text = name;
	}
	
	public void UpdateWorldQuest(string type, int val, int max)
	{
		// A negative val hides the quest panel.
		if(val < 0)
		{
			WorldQuest.gameObject.SetActive(false);
			return;
		}
		
		WorldQuest.gameObject.SetActive(true);
		
		// The bar fills by val/max, for example 3 of 4 gives 0.75, and the glow shows only once
		// val equals max.
		WorldQuest.Find("Progress").GetComponent<UISprite>().fillAmount = (float)val / (float)max;
		WorldQuest.Find("Glow").gameObject.SetActive(false);
		if(val == max)
		{
			WorldQuest.Find("Glow").gameObject.SetActive(true);
		}
	}
	
	
	public void AddQuickInfo(string i, string w, ArrayList al)
	{
		UIGrid G = BottomGUI.transform.Find("QuickInfoGridContainer").Find("QuickInfoGrid").GetComponent<UIGrid>();
		Transform PP = BottomGUI.transform.Find("QuickInfoPrefab");
		
		// With 8 or more items, the child at index 7 of the grid is destroyed before a new one is
		// added.
		int max_qi = 8;
		if(G.GetChildList().Count >= max_qi)
		{
			Transform child = G.GetChild(max_qi-1);
			Destroy(child.gameObject);
		}
		
		Transform BO = Instantiate(PP, new Vector3(0f,0f,0f), Quaternion.identity);
		BO.SetActive(true);
		// Object name and button ID both come from QIID, which is then incremented, so every item
		// gets its own ID.
		BO.name = QIID.ToString();
		BO.transform.parent = G.transform;
		BO.localScale = new Vector3(1f, 1f, 1f);
		
		// The clone takes the grid's layer so it is drawn by the same UI camera as the grid.
		BO.gameObject.layer = G.gameObject.layer;
		
		BO.Find("Img").GetComponent<UISprite>().spriteName = "QI_"+i;
		
		QuickInfoButton qib = BO.GetComponent<QuickInfoButton>();
		qib.ID = QIID;
		qib.WinName = w;
		qib.Dane = al;
		
		G.repositionNow = true;
		
		QIID++;
	}
	
	int QuickInfo_CustomSort(Transform x, Transform y)
	{
		QuickInfoButton a = x.GetComponent<QuickInfoButton>();
		QuickInfoButton b = y.GetComponent<QuickInfoButton>();
		
		//numeric reverse order:
		if(a.ID > b.ID){return -1;}
		else if(a.ID < b.ID){return 1;}

		return 0;
	}
	
	public void Promo(ArrayList D)
	{
		UIGrid G = BottomGUI.transform.Find("PromoGrid").Find("Grid").GetComponent<UIGrid>();
		Transform PP = BottomGUI.transform.Find("PromoPrefab");
		
		//usun wszystkie itemy
		int gc = G.transform.childCount;
		// Destroy is deferred to the end of the frame, so the child count and indexes stay stable
		// during this loop.
		for(int i=0;i<gc;i++)
		{
			Transform o = G.transform.GetChild(i);
			Destroy(o.gameObject);
		}

		int max = D.Count;
		for(int i=0; i<max;i++)
		{
			// Each entry of D is [promo id string, close-after-open bool, command string, command
			// data ArrayList].
			ArrayList A = (ArrayList)D[i];
			
			string promo_id = (string)A[0];
			bool close_after_open = (bool)A[1];
			string com = (string)A[2];
			ArrayList comData = (ArrayList)A[3]; //(w/w/d)
			
			Transform BO = Instantiate(PP, new Vector3(0f,0f,0f), Quaternion.identity);
			BO.SetActive(true);
			BO.name = i.ToString();
			// The final name "Promo_" plus the id is the one ButtonBlink later searches for
			// through pb.name.
			BO.name = "Promo_"+promo_id;
			BO.transform.parent = G.transform;
			BO.localScale = new Vector3(1f, 1f, 1f);
			
			BO.gameObject.layer = G.gameObject.layer;
			
			BO.Find("Img").GetComponent<UISprite>().spriteName = "Promo_"+promo_id;
			
			PromoButton pb = BO.GetComponent<PromoButton>();
			pb.CloseAfterOpen = close_after_open;
			pb.Com = com;
			pb.Dane = comData;
		}
		
		G.repositionNow = true;
	}
	
	public void WorldInfo(ArrayList D)
	{
		UIGrid G = BottomGUI.transform.Find("WorldInfoGrid").Find("Grid").GetComponent<UIGrid>();
		Transform PP = BottomGUI.transform.Find("WorldInfoPrefab");
		// The template is switched on only while hsUtils.Add is called with it, and hidden again
		// at the end so it never shows in the bar itself.
		PP.SetActive(true);
		
		//usun wszystkie itemy
		int gc = G.transform.childCount;
		for(int i=0;i<gc;i++)
		{
			Transform o = G.transform.GetChild(i);
			Destroy(o.gameObject);
		}
		
		int max = D.Count;
		for(int i=0; i<max;i++)
		{
			ArrayList A = (ArrayList)D[i];
			
			string type = (string)A[0];
			bool close_after_open = (bool)A[1];
			string com = (string)A[2];
			ArrayList comData = (ArrayList)A[3]; //(w/w/d)
			
			Transform BO = hsUtils.Add(G, PP);
			BO.name = "WorldInfo_"+type;
			
			BO.Find("Type").GetComponent<UISprite>().spriteName = "WorldInfo_"+type;
			BO.Find("Napis").GetComponent<UISprite>().spriteName = "WorldInfo_"+type+"_Napis";
			
			ComButton pb = BO.GetComponent<ComButton>();
			pb.CloseAfterOpen = close_after_open;
			pb.Com = com;
			pb.Dane = comData;
		}
		
		G.repositionNow = true;
		
		PP.SetActive(false);
	}
	
	public void BT_QUICK_INFO()
	{
		// The hovered object is taken to be the button that was clicked.
		Transform o = UICamera.hoveredObject.transform;
		
		// Destroy is deferred, so the component is still readable below in the same frame.
		Destroy(o.gameObject);
		
		UIGrid G = BottomGUI.transform.Find("QuickInfoGridContainer").Find("QuickInfoGrid").GetComponent<UIGrid>();
		G.repositionNow = true;

		QuickInfoButton qib = o.GetComponent<QuickInfoButton>();
		// The window command is [window name, true, stored data], passed to GUIWC.COM.
		ArrayList A = new ArrayList{
			qib.WinName,
			true,
			qib.Dane
		};
		
		GUIWC.COM(A);
	}
	
	public void BT_PROMO()
	{
		Transform o = UICamera.hoveredObject.transform;
		
		PromoButton pb = o.GetComponent<PromoButton>();
		
		// A one-shot promo is removed and the grid is laid out again; otherwise the button stays.
		if(pb.CloseAfterOpen)
		{
			Destroy(o.gameObject);
			
			UIGrid G = BottomGUI.transform.Find("PromoGrid").Find("Grid").GetComponent<UIGrid>();
			G.repositionNow = true;
		}
		// Only the "OpenRemoteWindow" command is acted on, and only while UC.NC is connected; in
		// that case the stored data is sent as a window request.
		if(pb.Com == "OpenRemoteWindow")
		{
			if(UC.NC.isConnected)
			{
				UC.NC.Send(PID.Windows, pb.Dane);
			}
			 else
			{
				Debug.Log("NC Disconnected");
			}
		}
		// Switches off the button's Blink child, found by the button's name under BottomGUI.
		ButtonBlink(pb.name, false);
	}
	public void BT_COM()
	{
		Transform o = UICamera.hoveredObject.transform;
		
		ComButton pb = o.GetComponent<ComButton>();
		
		if(pb.CloseAfterOpen)
		{
			// The grid is taken from the button's parent, so this handler works for buttons in any
			// grid.
			UIGrid G = o.parent.GetComponent<UIGrid>();
			Destroy(o.gameObject);
			G.repositionNow = true;
		}
		if(pb.Com == "OpenRemoteWindow")
		{
			if(UC.NC.isConnected)
			{
				UC.NC.Send(PID.Windows, pb.Dane);
			}
			 else
			{
				Debug.Log("NC Disconnected");
			}
		}
		ButtonBlink(pb.name, false);
	}
	
	public void ActiveAttack(int attack, int lvl)
	{
		Transform at = BottomGUI.transform.Find("Atak"+attack);
		UISprite Pasek = at.Find("Pasek").GetComponent<UISprite>();
		// Level 0 means the attack is not learned: the bar is empty and the slot shows its key
		// letter, Q to R for slots 2 to 5.
		if(lvl == 0)
		{
			Pasek.fillAmount = 0f;
			
			string s = string.Empty;
			
			if(attack == 2){s = "Q";}
			else if(attack == 3){s = "W";}
			else if(attack == 4){s = "E";}
			else if(attack == 5){s = "R";}
			
			at.Find("Val").GetComponent<UILabel>().text = s;
		}
		else
		{
			//Atak Aktywny
			Pasek.fillAmount = 1f;
			//Level Ataku
			at.Find("Val").GetComponent<UILabel>().text = "Lvl:"+lvl.ToString();
		}
	}
	public void BT_SwitchCamera()
	{
		PlayerCamera.getInstance().SwitchCamera();
	}
	
	public void SetPremium(int kl, int pl, int tr)
	{
		PremiumKasa.Set(kl);
		PremiumPD.Set(pl);
		PremiumTR.Set(tr);
	}
	
	public void SetDailyChallenge(int Wykonal, int Ile)
	{
		// A total of 0 hides the panel.
		if(Ile == 0){DailyChallenge.gameObject.SetActive(false); return;}
		
		DailyChallenge.Find("Val").GetComponent<UILabel>().text = ""+Wykonal+" / "+Ile;
		
		DailyChallenge.gameObject.SetActive(true);
	}
	
	public void BT_AddTokeny()
	{
		Application.OpenURL(Me.PayLink);
	}
	
	public void BT_AddKasa()
	{
		if(UC.NC.isConnected)
		{
			UC.NC.Send(PID.Windows, new ArrayList{"Shop","PremiumKasa"});
		}
		 else
		{
			Debug.Log("NC Disconnected");
		}
	}
	
	public void UseDop1()
	{
		UltraConnection.getInstance ().SendDop( 1 );
	}
	
	public void UseDop2()
	{
		UltraConnection.getInstance ().SendDop( 2 );
	}
	
	public void UseDop3()
	{
		UltraConnection.getInstance ().SendDop( 3 );
	}
	
	public void UseDop4()
	{
		UltraConnection.getInstance ().SendDop( 4 );
	}
	public void ClickEmotes()
	{
		// When the world connection UC.NCW exists and is connected, the world emote panel opens;
		// otherwise the local emotes window opens.
		if(UC.NCW != null && UC.NCW.isConnected)
		{
			GUIWC.OpenWindowW("EmotesPanel");
		}
		else
		{
			GUIWC.OpenWindow ("Emotes");
		}
	}
	
	public void UseItemRedFlare()
	{
		UltraConnection.getInstance ().SendUseItem( "RedFlare" );
	}
	
	public void BT_ClickChat()
	{
		Chat.gameObject.SetActive(!Chat.gameObject.activeSelf);
		
		// Stores 2 when chat is now visible and 1 when hidden, the opposite of the SfxSounds
		// meaning of 2.
		int chat_enabled = Chat.gameObject.activeSelf ? 2 : 1;
		
		PlayerPrefs.SetInt("ChatEnabled",chat_enabled);
	}
	
	public void SetT1v1Status(int Status,int Left)
	{
		Set1v1Status(BT_T1v1, Status, Left);
	}
	
	public void SetF1v1Status(int Status,int Left)
	{
		Set1v1Status(BT_F1v1, Status, Left);
	}
	
	void Set1v1Status(Transform BT, int Status, int Left)
	{
		// The button shows only while Left is positive; status 1 or 4 greys it and status 2 shows
		// the wait image, while other statuses show neither.
		bool showBut = Left > 0;
		
		bool nic = Status == 1 || Status == 4;  //1 - brak pojedynkow;  4 - Jestes czarny, wiec nie mozesz brac w nim udzialu
		bool wait = Status == 2;            //Czekaj - twoj pojedynek juz zaraz sie zacznie 

		BT.gameObject.SetActive(showBut);
		
		BT.Find("Val").GetComponent<UILabel>().text = Left.ToString();
		
		BT.Find("ImgBW").gameObject.SetActive(nic);
		BT.Find("ImgWait").gameObject.SetActive(wait);
	}
	
	public void ButtonBlink(string name, bool s)
	{
		Transform p = FindDeepChild(BottomGUI.transform,name);
		// Does nothing when the named object or its Blink child is missing, which is the case for
		// buttons without a blink effect.
		if(p == null){return;}
		
		Transform b = p.Find("Blink");
		if(b == null){return;}
		
		b.gameObject.SetActive(s);
	}
	
	public static Transform FindDeepChild(Transform aParent, string aName)
	{
	    // Breadth-first search that includes aParent itself and its inactive children; it returns
	    // the shallowest match, and the first one in sibling order at that depth, or null if none.
	    var queue = new Queue<Transform>();
	    queue.Enqueue(aParent);
	    while(queue.Count > 0)
	    {
	        var t = queue.Dequeue();
	        if(t.name == aName)
	            return t;
	        foreach(Transform child in t)
	            queue.Enqueue(child);
	    }
	    
		return null;
	}
	
	public void TranslateGO(GameObject go)
	{
		UILabel[] ll;
		// The true argument includes labels on inactive objects, so hidden panels are translated
		// as well.
		ll = go.GetComponentsInChildren<UILabel>(true);
		
		foreach (UILabel s in ll)
		{
			// Tokens are replaced in place, so running this again changes only tokens added since
			// the last run.
			s.text = Translate(s.text);
		}
	}
}
