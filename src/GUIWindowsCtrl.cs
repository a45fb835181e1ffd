/*
 * Manages UI windows that are child objects of this transform, each named "win" plus a window
 * name. Button handlers either send a request through Send or SendW, using the connection taken
 * from UltraConnection in Start, or build a local command list and pass it to COM. COM finds the
 * window's WIN component, initialises it, and either opens, translates and raises it through
 * toFront, or closes it. The static zIndex and LastSortOrder counters are shared by all calls to
 * toFront, so each newly raised window gets higher values than the ones before. Update recomputes
 * isAnyWindowOpened every frame from the active children.
 */
using UnityEngine;
using System.Collections;

public class GUIWindowsCtrl : MonoBehaviour {
	/// <summary>
	/// Awake sets this field. Instance searches the scene only while it is still null, for example
	/// when it is read before this object's Awake has run.
	/// </summary>
	private static GUIWindowsCtrl _Instance;
	private UltraConnection UC;
	/// <summary>
	/// Next NGUI panel depth that toFront hands out. It only grows, by one for each panel raised,
	/// and it is static, so all instances share it.
	/// </summary>
	public static int zIndex = 100;
	/// <summary>
	/// Next sorting order for a raised window. Both toFront overloads read it and then increment
	/// it, starting from 2.
	/// </summary>
	private static int LastSortOrder = 2;
	
	/// <summary>
	/// Update writes this every frame. An active child named winRespawn does not count as an open
	/// window.
	/// </summary>
	public bool isAnyWindowOpened = false;

	public GUIWindowsCtrl(){}
	public static GUIWindowsCtrl Instance
	{ get {         
	   if(_Instance == null){                         
	   _Instance = (GUIWindowsCtrl) FindObjectOfType(typeof(GUIWindowsCtrl));  
	   }  
	   return _Instance;
	} 
	}

	void Awake(){
		_Instance = this;
	}
	public static GUIWindowsCtrl getInstance()
	{
			return GUIWindowsCtrl.Instance;
	}

	void Start () {
		// UC stays null until Start runs, so Send, SendW, OnClickWorldExit and the world stat
		// handlers depend on Start having run.
		UC = UltraConnection.getInstance ();
	}
	
	void Update () {
		// Counts only active direct children other than winRespawn. For example, winShop active,
		// winRespawn active and winMap inactive give opens = 1, so isAnyWindowOpened becomes true.
		int opens=0;
		int childs = transform.childCount;
			for (int i=0; i < childs;i++) {
				Transform win_child = transform.GetChild (i);
				if(win_child.gameObject.activeSelf && win_child.name!="winRespawn")
				{
					opens++;
				}
			}
		if(opens==0){
			isAnyWindowOpened=false;
		} else {
			isAnyWindowOpened=true;
		}
	}

	/// <summary>
	/// D is a command list: D[0] is the window name without the win prefix and D[1] is a bool that
	/// chooses open or close. WIN.Open receives the whole list, including any extra items. For
	/// example, {"Login", true} looks up the child winLogin and opens it.
	/// </summary>
	public void COM(ArrayList D)
	{
		string NAME = (string)D[0];
		bool OPEN = (bool)D[1];
		WIN win_comp=null;
		string win_name = "win" + NAME;
		
		// transform.Find checks direct children. If that child has no WIN of its own, the
		// component is read from a grandchild with the same name, as in winShop/winShop.
		Transform WIN_OBJ = transform.Find (win_name);
		if (WIN_OBJ != null) {
			win_comp=WIN_OBJ.GetComponent<WIN>();
		}
		if (win_comp == null) {
			win_comp=WIN_OBJ.Find(win_name).GetComponent<WIN>();
		}
		if (win_comp != null) {
			win_comp.Init(win_name);
			// The container is activated on both paths, before Open or CloseNow runs.
			WIN_OBJ.gameObject.SetActive(true);
			// Open receives the data first, TranslateAll runs on the filled window, toFront lifts
			// its panels above earlier windows, and AfterOpen runs last.
			if(OPEN){
				win_comp.Open(D);
				win_comp.TranslateAll();
				toFront(win_comp);
				win_comp.AfterOpen();
			} else {
				win_comp.CloseNow();
			}
		}
	}
	
	/// <summary>
	/// Gives the UIPanel on the window's parent, and every active UIPanel under the window
	/// including its own, fresh increasing depths and one shared sorting order. Example: with
	/// zIndex 100 and LastSortOrder 2, a parent panel and two child panels get depths 100, 101 and
	/// 102 and sorting order 2; afterwards zIndex is 103 and LastSortOrder is 3.
	/// </summary>
	public void toFront(WIN win){
		UIPanel parentPanel = win.transform.parent.GetComponent<UIPanel>();
		if (parentPanel) { parentPanel.depth = zIndex++;
			parentPanel.sortingOrder = LastSortOrder;
		}
		UIPanel[] children = win.transform.GetComponentsInChildren<UIPanel>();
		foreach (UIPanel child in children) {
			child.depth = zIndex++;
			child.sortingOrder = LastSortOrder;
		}
		
		LastSortOrder++;
	}
	/// <summary>
	/// Sets only the sorting order, leaving depth and zIndex unchanged.
	/// </summary>
	public static void toFront(UIPanel uiPanel){
		
		uiPanel.sortingOrder = LastSortOrder;
		LastSortOrder++;
	}
	
	/// <summary>
	/// Deactivates each active direct child except winMailBoxMsg. It only sets the object inactive
	/// and never calls CloseNow.
	/// </summary>
	public void CloseAllWindows(){
		int childs = transform.childCount;
		for (int i=0; i < childs;i++)
		{
			Transform win_child = transform.GetChild (i);
			if(win_child.name=="winMailBoxMsg")continue;
			if(win_child.gameObject.activeSelf)
			{
				win_child.gameObject.SetActive (false);
			}
		}
	}
	
	/// <summary>
	/// name must include the win prefix. Only the child's own active flag is checked.
	/// </summary>
	public bool isWinOpened(string name){
		Transform winChild= transform.Find (name);
		return winChild.gameObject.activeSelf;
	}
	public void CloseWindow(string name){
		Transform winChild= transform.Find (name);
		if(winChild.gameObject.activeSelf)
		{
			winChild.gameObject.SetActive (false);
		}
	}
	
	/// <summary>
	/// Expects the nested layout that COM also handles, a child and a grandchild both called name,
	/// and returns the WIN on the grandchild.
	/// </summary>
	public WIN getWin(string name){
		Transform winChild= transform.Find (name);
		return winChild.Find (name).GetComponent<WIN>();
	}

#region campaign_win
	public void OnClickWorldExit () {
		UC.SendWorldExit ();
	}
#endregion

#region WinEvents
	
	public void OpenWindow(string name){
		OpenWindow (name, false);
	}

	/// <summary>
	/// Works as a toggle: if the window is already active it is closed and nothing is sent.
	/// Otherwise, isLocal opens it at once through COM with {name, true}, while the server path
	/// only sends {name} over NC and opens nothing here.
	/// </summary>
	public void OpenWindow(string name,bool isLocal){
		string win_name = "win" + name;
		if(isWinOpened(win_name)){
			CloseWindow(win_name);
			return;
		}
		if(isLocal){
			ArrayList D = new ArrayList();
			D.Add(name);
			D.Add(true);
			COM(D);
		} else {
			ArrayList D = new ArrayList();
			D.Add (name);
			Send(D);
		}
	}

	public void OpenWindowW(string name){
		OpenWindowW (name, false);
	}
	
	/// <summary>
	/// Same toggle as OpenWindow, but the server path goes through SendW, which drops the request
	/// when NCW is not connected.
	/// </summary>
	public void OpenWindowW(string name,bool isLocal){
		string win_name = "win" + name;
		if(isWinOpened(win_name)){
			CloseWindow(win_name);
			return;
		}
		if(isLocal){
			ArrayList D = new ArrayList();
			D.Add(name);
			D.Add(true);
			COM(D);
		} else {
			ArrayList D = new ArrayList();
			D.Add (name);
			SendW(D);
		}
	}
	public void OpenLocalWindow(string name){
		OpenLocalWindow (name, new ArrayList ());
	}
	
	/// <summary>
	/// Unlike OpenWindow, an already open window is closed and then opened again, so new args reach
	/// it as D[2].
	/// </summary>
	public void OpenLocalWindow(string name,ArrayList args){
			string win_name = "win" + name;
			if(isWinOpened(win_name)){
				CloseWindow(win_name);
			}
			ArrayList D = new ArrayList();
			D.Add(name);
			D.Add(true);
			D.Add(args);
			COM(D);
	}
	
	/// <summary>
	/// args1 and args2 become D[2] and D[3] of the command list.
	/// </summary>
	public void OpenLocalWindow(string name,ArrayList args1,ArrayList args2){
		string win_name = "win" + name;
		if(isWinOpened(win_name)){
			CloseWindow(win_name);
		}
		ArrayList D = new ArrayList();
		D.Add(name);
		D.Add(true);
		D.Add(args1);
		D.Add(args2);
		COM(D);
	}
	
	/// <summary>
	/// The first list holds the calling window's object name, the marker "Local", 0 and an empty
	/// string; data is passed as the second list.
	/// </summary>
	public void OpenLocal_PopUpSelect(WIN win,ArrayList data){
			OpenLocalWindow("PopUpSelect",
			                new ArrayList(){win.transform.name,"Local",0,string.Empty}
			                ,data);
	}
	
	/// <summary>
	/// Each of these button handlers toggles one window by name through OpenWindow's server path.
	/// </summary>
	public void OnClickWinCechy () {
		OpenWindow ("Cechy");
	}
	public void OnClickWinShop () {
		OpenWindow ("Shop");
	}
	public void OnClickWinSteroids () {
		OpenWindow ("Steroids");
	}

	public void OnClickPromoRef () {
		OpenWindow ("PromoRef");
	}

	public void OnClickWinItems () {
		OpenWindow ("Items");
	}

	public void OnClickWinAvatar () {
		OpenWindow ("Avatar");
	}

	public void OnClickWinAtaki () {
		OpenWindow ("Ataki");
	}
	
	public void OnClickWinPassiveItems () {
		OpenWindow ("PassiveItems");
	}
	public void OnClickWinWorldsList () {
		OpenWindow ("WorldsList");
	}
	public void OnClickWinFriendlyFights () {
		OpenWindow ("FriendlyFights");
	}
	
	public void OnClickWinDailyQuest () {
		OpenWindow ("DailyQuest");
	}
	public void OnClickWinDailyQuestAlly () {
		OpenWindow ("DailyQuestAlly");
	}
	public void OnClickWinMasterQuest () {
		OpenWindow ("MasterQuest");
	}
	public void OnClickWinTab () {
		OpenWindow ("Tab");
	}

	public void OnClickWinMap () {
		OpenWindow ("Map");
	}

	public void OnClickWinRefQuest () {
		OpenWindow ("RefQuest");
	}
	
	public void OnClickWinProfil () {
		OpenWindow ("Profil");
	}
	
	public void OnClickWinBags () {
		OpenWindow ("Bags");
	}
	
	//Rankings
	public void OnClickWinLigaKlubowa () {
		OpenWindow ("LigaKlubowa");
	}
	public void OnClickWinLigaSojuszowa () {
		OpenWindow ("LigaSojuszowa");
	}
	public void OnClickWinLigaKrajowa () {
		OpenWindow ("LigaKrajowa");
	}
	
	public void OnClickWinTeamCup () {
		OpenWindow ("TeamCup");
	}
	public void OnClickWinGoldCup () {
		OpenWindow ("GoldCup");
	}
	
	public void OnClickWinWheel () {
		OpenWindow ("Wheel");
	}
	
	
	
	public void OnClickWinConfig(){
		// Config opens locally through COM, and no request is sent.
		OpenWindow("Config",true);
	}
	
	public void OnClickWinPlayOff(){
		OpenWindow("PlayOff");
	}
	
	public void OnClickWinWorldStat(){
		// Sent straight over NCW, with neither the toggle check nor the connection check that
		// SendW makes.
		ArrayList D = new ArrayList();
		D.Add ("WorldStat");
		UC.NCW.Send(PID.Windows, D);
	}
	
	public void OnClickWinWorldStatPro(){
		ArrayList D = new ArrayList();
		D.Add ("WorldStatPro");
		D.Add (0);
		UC.NCW.Send(PID.Windows, D);
	}
	
	public void OnClickWinTopPolice(){
		ArrayList D = new ArrayList();
		D.Add ("TopPolice");
		D.Add (0);
		UC.NCW.Send(PID.Windows, D);
	}
	
	public void OnClickWinSterowanie(){
		// Goes straight to COM with no toggle check, so calling it while the window is open runs
		// Open again.
		ArrayList D = new ArrayList();
		D.Add("Sterowanie");
		D.Add(true);
		COM(D);
	}
	
	public void OnClickWinLogin(){
		ArrayList D = new ArrayList();
		D.Add("Login");
		D.Add(true);
		COM(D);
	}
	
	public void OnClickWinSojuszDelUser(string uid,string nick){
		ArrayList D = new ArrayList();
		// Items after the bool are passed to WIN.Open in the same list.
		D.Add("SojuszDelUser"); D.Add(true);
		D.Add(uid); D.Add(nick);
		COM(D);
	}

	public void OnClickWinMailBoxDelMsg(string mid,string nick){
		ArrayList D = new ArrayList();
		D.Add("MailBoxDelMsg"); D.Add(true);
		D.Add(mid); D.Add(nick);
		COM(D);
	}
	
	public void OnClickWinSojuszEditUser(string uid,string nick,string status){
		ArrayList D = new ArrayList();
		D.Add("SojuszEditUser"); D.Add(true);
		D.Add(uid); D.Add(nick); D.Add (status);
		COM(D);
	}
	
	public void OnClickWinSojuszOpen(){
		// Toggle: closes winSojuszShow if it is active, otherwise asks for it with "Open".
		if(isWinOpened ("winSojuszShow")) {
			CloseWindow ("winSojuszShow");
		} else {
			OnClickWinSojusz("Open");
		}
	}
	
	public void OnClickWinSojusz(string m,ArrayList AL){
		// Builds {"Sojusz", m, ...AL}. For example, m "Show" with AL {5} sends {"Sojusz", "Show",
		// 5}. AL must not be null.
		ArrayList NAL = new ArrayList();
		NAL.Add ("Sojusz"); NAL.Add (m);
		for(int i=0;i<AL.Count;i++){
			NAL.Add(AL[i]);
		}
		Send(NAL);
	}
	
	public void OnClickWinSojusz(string m){
		OnClickWinSojusz (m, new ArrayList());
	}
	
	public static void ShowSojusz(int sid){
		// Static entry point that reaches the scene object through getInstance.
		GUIWindowsCtrl.getInstance().OnClickWinSojusz("Show", new ArrayList() {sid});
	}
	
	public static void ShowUser(int uid){
		ArrayList D = new ArrayList ();
		D.Add ("User");
		D.Add (uid);
		GUIWindowsCtrl.getInstance().Send(D);
		Debug.Log ("Poszlo SHOW USER: " + uid);
	}
	
	public static void ShowMe(){
		// uid 0 is the value ShowMe sends in place of a real id.
		ShowUser (0);
	}
	public void OnClickShowMe(){
		ShowMe();
	}
	
	public void OnClickWinTeamDelUser(string uid,string nick){
		ArrayList D = new ArrayList();
		D.Add("TeamDelUser"); D.Add(true);
		D.Add(uid); D.Add(nick);
		COM(D);
	}
	
	public void OnClickWinTeamEditUser(string uid,string nick,
	                                   string status){ArrayList D = new ArrayList();
		D.Add("TeamEditUser"); D.Add(true);
		D.Add(uid); D.Add(nick); D.Add(status);
		COM(D);
	}
	
	public void OnClickWinTeamOpen(){
		if(isWinOpened ("winTeamShow")) {
			CloseWindow ("winTeamShow");
		} else {
			OnClickWinTeam("Open");
		}
	}
	
	public void OnClickWinTeam(string m,ArrayList AL){
		// Same list layout as the Sojusz handler, with "Team" as the first item.
		ArrayList NAL = new ArrayList();
		NAL.Add ("Team"); NAL.Add (m);
		for(int i=0;i<AL.Count;i++){
			NAL.Add(AL[i]);
		}
		Send(NAL);
	}
	
	public void OnClickWinTeam(string m){
		OnClickWinTeam (m, new ArrayList());
	}
	
	//GOLDTEAM
	public void OnClickWinGoldTeamDelUser(string uid,string nick){
		ArrayList D = new ArrayList();
		D.Add("GoldTeamDelUser"); D.Add(true);
		D.Add(uid); D.Add(nick);
		COM(D);
	}
	
	public void OnClickWinGoldTeamEditUser(string uid,string nick,
	                                       string status){ArrayList D = new ArrayList();
		D.Add("GoldTeamEditUser"); D.Add(true);
		D.Add(uid); D.Add(nick); D.Add(status);
		COM(D);
	}
	
	public void OnClickWinGoldTeamOpen(){
		if(isWinOpened ("winGoldTeamShow")) {
			CloseWindow ("winGoldTeamShow");
		} else {
			OnClickWinGoldTeam("Open");
		}
	}
	
	public void OnClickWinGoldTeam(string m,ArrayList AL){
		// Same layout, with "GoldTeam" as the first item.
		ArrayList NAL = new ArrayList();
		NAL.Add ("GoldTeam"); NAL.Add (m);
		for(int i=0;i<AL.Count;i++){
			NAL.Add(AL[i]);
		}
		Send(NAL);
	}
	
	public void OnClickWinGoldTeam(string m){
		OnClickWinGoldTeam(m, new ArrayList());
	}
	
	
	
	
	public void OnClickWinFriendsShow(){
		OnClickWinFriends("Show");
	}
	
	public void OnClickWinFriends(string m,ArrayList AL){
		// Same layout, with "Friends" as the first item.
		ArrayList NAL = new ArrayList();
		NAL.Add ("Friends"); NAL.Add (m);
		for(int i=0;i<AL.Count;i++){
			NAL.Add(AL[i]);
		}
		Send(NAL);
	}
	
	public void OnClickWinFriends(string m){
		OnClickWinFriends (m, new ArrayList());
	}
	
	public void OnClickWinFriendsDelUser(string uid,string nick){
		ArrayList D = new ArrayList();
		D.Add("FriendsDelUser"); D.Add(true);
		D.Add(uid); D.Add(nick);
		COM(D);
	}
	
	public void OnClickWinFriendsZaproszenie(string uid,string nick){
		// uid and nick are grouped into one list at D[2], while the DelUser handlers append them
		// flat.
		ArrayList args = new ArrayList();
		args.Add(uid); args.Add(nick);
		
		ArrayList D = new ArrayList();
		D.Add("FriendsZaproszenie"); D.Add(true);
		D.Add(args);
		COM(D);
	}
	
	public void OnClickWinMailBoxShow(){
		// Toggle: closes winMailBoxShow if it is active, otherwise sends "Show".
		if(isWinOpened ("winMailBoxShow")) {
			CloseWindow ("winMailBoxShow");
		} else {
			OnClickWinMailBox("Show");
		}
	}
	
	public void OnClickWinMailBox(string m,ArrayList AL){
		ArrayList NAL = new ArrayList();
		NAL.Add ("MailBox"); NAL.Add (m);
		for(int i=0;i<AL.Count;i++){
			NAL.Add(AL[i]);
		}
		Send(NAL);
	}
	
	public void OnClickWinMailBox(string m){
		OnClickWinMailBox(m, new ArrayList());
	}
	
	public void OnClickWinMailBoxBlackListShow(){
		OnClickWinMailBoxBlackList("Show");
	}
	
	public void OnClickWinMailBoxBlackList(string m,ArrayList AL){
		ArrayList NAL = new ArrayList();
		NAL.Add ("MailBoxBlackList"); NAL.Add (m);
		for(int i=0;i<AL.Count;i++){
			NAL.Add(AL[i]);
		}
		Send(NAL);
	}
	
	public void OnClickWinMailBoxBlackList(string m){
		OnClickWinMailBoxBlackList(m, new ArrayList());
	}

	public void OnClickMailBoxBlackListNew() {
		ArrayList D = new ArrayList();
		D.Add("MailBoxBlackListNew");D.Add(true);
		COM(D);
	}
	
	public void OnClickWinMailBoxBlackListDel(string uid,string nick){
		ArrayList D = new ArrayList();
		D.Add("MailBoxBlackListDel"); D.Add(true);
		D.Add(uid); D.Add(nick);
		COM(D);
	}
	
	public void OnClickWinSojuszMsg2All(){
		ArrayList D = new ArrayList();
		D.Add("SojuszMsg2All");D.Add(true);
		COM(D);
	}

	public void OnClickMailBoxNew() {
		ArrayList D = new ArrayList();
		D.Add("MailBoxNew");D.Add(true);
		COM(D);
	}
	//turniej Individual

	public void OnClickWinT1v1Add(){
		OnClickWinT1v1("Add");
	}
		
	public void OnClickWinT1v1(string m){
		OnClickWinT1v1(m, new ArrayList());
	}
	
	public void OnClickWinT1v1(string m,ArrayList AL){
		// Same list layout as the other sent window commands, with "T1v1" as the first item.
		ArrayList NAL = new ArrayList();
		NAL.Add ("T1v1"); NAL.Add (m);
		for(int i=0;i<AL.Count;i++){
			NAL.Add(AL[i]);
		}
		Send(NAL);
	}


	public void OnClickWinF1v1Open(){
		// Opens the F1v1 window locally, whereas OnClickWinF1v1 with a command string sends a
		// request instead.
		ArrayList D = new ArrayList();
		D.Add("F1v1");D.Add(true);
		COM(D);
	}
	public void OnClickWinF1v1Add(){
	}
		
	public void OnClickWinF1v1(string m){
		OnClickWinF1v1(m, new ArrayList());
	}
	
	public void OnClickWinF1v1(string m,ArrayList AL){
		ArrayList NAL = new ArrayList();
		NAL.Add ("F1v1"); NAL.Add (m);
		for(int i=0;i<AL.Count;i++){
			NAL.Add(AL[i]);
		}
		Send(NAL);
	}



	
	//turniej DeathMatch
	public void OnClickWinDMTournamentOpen(){
		OnClickWinDMTournament("Open");
	}
	
	public void OnClickWinDMTournament(string m,ArrayList AL){
		// The tournament handlers here all share this layout; only the first item differs.
		ArrayList NAL = new ArrayList();
		NAL.Add ("DMTournament"); NAL.Add (m);
		for(int i=0;i<AL.Count;i++){
			NAL.Add(AL[i]);
		}
		Send(NAL);
	}
	
	public void OnClickWinDMTournament(string m){
		OnClickWinDMTournament(m, new ArrayList());
	}
	
	
	
	
	//turniej AllianceTournament
	public void OnClickWinAllianceTournamentOpen(){
		OnClickWinAllianceTournament("Open");
	}
		
	public void OnClickWinAllianceTournament(string m,ArrayList AL){
		ArrayList NAL = new ArrayList();
		NAL.Add ("AllianceTournament"); NAL.Add (m);
		for(int i=0;i<AL.Count;i++){
			NAL.Add(AL[i]);
		}
		Send(NAL);
	}
	
	public void OnClickWinAllianceTournament(string m){
		OnClickWinAllianceTournament(m, new ArrayList());
	}
	
	//turniej CountryTournament
	public void OnClickWinCountryTournamentOpen(){
		OnClickWinCountryTournament("Open");
	}
		
	public void OnClickWinCountryTournament(string m,ArrayList AL){
		ArrayList NAL = new ArrayList();
		NAL.Add ("CountryTournament"); NAL.Add (m);
		for(int i=0;i<AL.Count;i++){
			NAL.Add(AL[i]);
		}
		Send(NAL);
	}
	
	public void OnClickWinCountryTournament(string m){
		OnClickWinCountryTournament(m, new ArrayList());
	}
	
	//turniej TDM
	public void OnClickWinTDMTournamentOpen(){
		OnClickWinTDMTournament("Open");
	}
	
	public void OnClickWinTDMTournament(string m,ArrayList AL){
		ArrayList NAL = new ArrayList();
		NAL.Add ("TDMTournament"); NAL.Add (m);
		for(int i=0;i<AL.Count;i++){
			NAL.Add(AL[i]);
		}
		Send(NAL);
	}
	
	public void OnClickWinTDMTournament(string m){
		OnClickWinTDMTournament(m, new ArrayList());
	}
#endregion


#region misc
	public void OnClickFullScreen(){
		// This runs whether the screen is windowed or full.
		Debug.LogError ("FullScreen: " + Screen.fullScreen);
		if(!Screen.fullScreen){
			// A stored Resolution above zero is used as a one-based index, so 3 calls
			// SetResolutions(2, true). A value of 0, also returned for a missing key, falls back
			// to the current screen resolution in full screen.
			int tmp_resolution = PlayerPrefs.GetInt ("Resolution");
			if (tmp_resolution > 0) {
				PlayerCamera.getInstance().SetResolutions(tmp_resolution-1,true);
			} else {
				Resolution res = Screen.currentResolution;
				Screen.SetResolution(res.width,res.height,true,res.refreshRate);
			}
		} else {
			// Leaving full screen always switches to a 1240x720 window.
			Screen.SetResolution(1240,720, false);
		}
	}
	void OnLevelWasLoaded(int level){
				// Acts only when level is -1. On the first such load, while FirstEnter is still 0
				// or missing, it opens Sterowanie locally; the pref is then set to 1, so later
				// loads skip it.
				if (level == -1) {
			int FirstEnter = PlayerPrefs.GetInt ("FirstEnter");
			if (FirstEnter == 0) {
				OnClickWinSterowanie ();
			}
			PlayerPrefs.SetInt ("FirstEnter", 1);
		}
	}
#endregion
	
	public void Send(ArrayList D){
		// Sends over NC without checking the connection, unlike SendW.
		UC.NC.Send(PID.Windows, D);
	}
	public void SendW(ArrayList D){
		if (UC.NCW.isConnected) {
			UC.NCW.Send(PID.Windows, D);
		}
	}
}
