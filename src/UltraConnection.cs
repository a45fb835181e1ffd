/*
 * A persistent Unity singleton that starts the client and owns its two server connections. It
 * downloads a tab- or newline-separated config, loads English and then a locale translation table
 * into LNG, may run an external updater, and then opens the login window. A password or token
 * login opens the main connection NC; the first onLogin call starts asset loading, and
 * AssetsCtrl.onComplete then triggers AfterAllDownload, which sends the after-login request.
 * ConnectW opens a second connection NCW for a world and logs in with the stored token plus the
 * world id. Both connections retry through coroutines with growing delays unless HardDisconnet is
 * set, and each Send method packs its arguments into an ArrayList sent with a PID code only while
 * the target connection reports connected.
 */
using System;
using System.IO;
using System.Collections;
using System.Diagnostics;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;
using UnityToolbag;

public class UltraConnection : MonoBehaviour
{
	public enum ConnectTo
	{
		MASTER,
		LOCAL
	};
	public ConnectTo _ConnectTo = ConnectTo.LOCAL;
	#region public VAR
	[HideInInspector] public int levelLoaded;
	[HideInInspector] public NetworkConnection NC;
	[HideInInspector] public NetworkConnection NCW;
	/// <summary>
	/// Translation table filled by GetLang. A later language load overwrites only the keys it
	/// contains, so English values remain for keys the locale file lacks.
	/// </summary>
	[HideInInspector] public Hashtable LNG = new Hashtable ();
	[HideInInspector] public Hashtable langTable = new Hashtable ();
	#endregion

	#region VAR
	private string SERV;
	private int PORT;
	/// <summary>
	/// Client code sent in every login packet on both connections; Start sets it before any login
	/// can be sent.
	/// </summary>
	private int CLI;
	private string LNG_URL = string.Empty;
	[HideInInspector] public string host = string.Empty;
	private string login = string.Empty;
	private string pass = string.Empty;
	[HideInInspector] public string token = string.Empty;
	private string LocalLng = string.Empty;
	private string osVersion = string.Empty;
	private string HWID = string.Empty;
	private static string ASSET_URL = string.Empty;
	/// <summary>
	/// These flags make Connect and ConnectW add each NetworkConnection component and subscribe its
	/// handlers only once. Reconnects reuse the same component, so handlers are never subscribed
	/// twice.
	/// </summary>
	private bool FirstInit = true;
	private bool FirstInitW = true;
	private string typeOfConnection = string.Empty;
	private object _lock = new object ();
	/// <summary>
	/// Blocks a second password login while one is pending. Connection errors and disconnects clear
	/// it so that a later attempt can proceed.
	/// </summary>
	[HideInInspector] public bool hasSendLogin;
	/// <summary>
	/// Set by DisconnectFromServer and OnDestroy and checked by both reconnect coroutines. This
	/// class never resets it, so once it is set no reconnect is attempted for the rest of the
	/// object's lifetime.
	/// </summary>
	private bool HardDisconnet;
	private int ReconectCounter;
	/// <summary>
	/// Also drives the retry delay: attempt n waits n-1 seconds, so the ten allowed attempts wait 0
	/// through 9 seconds before the eleventh gives up.
	/// </summary>
	private int ReconectCounterMax = 10;
	private static string VERSION = "1.49";
	[HideInInspector] public string WorldID = string.Empty;
	private string levelWid = string.Empty;
	private GUIGameController GUIGC;
	/// <summary>
	/// Set only by onLogin. It blocks new ConnectToServer calls, and it must be true for either
	/// reconnect coroutine to connect again.
	/// </summary>
	private bool onLogIn;

	//W
	private int ReconectCounterW;
	private string HOSTW;
	private int PORTW;
	#endregion
	#region	PUBLIC METHOD
	/// <summary>
	/// Assigned in Awake, so getInstance returns null until the component has awoken.
	/// </summary>
	static UltraConnection instance = null;
	#endregion

	#region UNITY METHOD
	public static UltraConnection getInstance ()
	{
		return instance;
	}

	void Awake ()
	{
		// The object survives scene loads, so the connections and the AfterAllDownload
		// subscription persist across scenes.
		DontDestroyOnLoad (this);
		instance = this;
		AssetsCtrl.onComplete += AfterAllDownload;
	}

	/// <summary>
	/// GUIGC is cached before getConfig starts because every loading and progress callback below
	/// writes through it.
	/// </summary>
	void Start ()
	{
		CLI = 0;
		CLI = 2;
		HWID = SystemInfo.deviceUniqueIdentifier;
		osVersion = hsUtils.GetOSVersion ();
		UnityEngine.Debug.Log ("osVersion: " + osVersion + ", HWID: " + HWID);
		Application.runInBackground = true;
		GUIGC = GUIGameController.getInstance ();
		AssetsCtrl.onLog += Log;
		AssetsCtrl.onProgressDownload += OnProgressDownload;
		AssetsCtrl.onProgressLoad += OnProgressLoad;
		AssetsCtrl.onError += OnError;
		AssetsCtrl.onProgressDownloadManifest += OnProgressDownloadManifest;
		StartCoroutine ("getConfig");
	}

	void OnError (string msg)
	{
		// A progress of -1 is passed here and with every status message in this class that has no
		// progress value.
		GUIGC.LoadingUpdate (msg, -1);
	}

	void OnProgressDownloadManifest (string Name, int Curent, int All)
	{
		GUIGC.LoadingUpdate ("Check: " + Curent + "/" + All, -1);
	}

	void OnProgressDownload (string Name, int Curent, int All, float P)
	{
		GUIGC.LoadingUpdate ("Download: " + Curent + "/" + All, P);
	}

	void OnProgressLoad (string Name, int Curent, int All, float P)
	{
		GUIGC.LoadingUpdate ("Load: " + Curent + "/" + All, P);
	}

	//sciaganie config.txt
	private IEnumerator getConfig ()
	{
		GUIGC.LoadingActive (true);
		char[] delimiterChars = {'\n', '\t'};
		string configPath = "https://www.assets.example/game/config.txt";
		UnityEngine.Debug.Log (configPath);
		WWW www = new WWW (configPath);
		while (!www.isDone) {
			GUIGC.LoadingUpdate ("Config...", www.progress);
			yield return null;
		}
		string output = String.Empty;
		// Tabs and newlines both separate fields and empty entries are dropped, so the first four
		// non-empty fields must be server, port, asset URL and translation URL in that order;
		// a failed download, fewer fields or a non-numeric port are reported and start-up stops.
		string[] lines = www.text.Split (delimiterChars, StringSplitOptions.RemoveEmptyEntries);
		foreach (string s in lines) {
			output += s + " ";
		}
		if (www.error != null || lines.Length < 4 || !int.TryParse (lines [1], out PORT)) {
			OnError ("ERROR: Config\n" + www.error);
			yield break;
		}
		SERV = lines [0].Trim ();
		ASSET_URL = lines [2].Trim ();
		LNG_URL = lines [3].Trim ();
		// English is loaded first so that it supplies the fallback values; the locale file loaded
		// next only replaces the keys it defines.
		yield return StartCoroutine (GetLang ("en"));
		// An empty LocalLng means SetLocalLng was not called before this point. Unmapped system
		// languages leave it empty, so only English is loaded and an empty language string is sent
		// in the login packets.
		if (LocalLng == string.Empty) {
			if (Application.systemLanguage == SystemLanguage.Polish) {
				LocalLng = "pl";
			} else if (Application.systemLanguage == SystemLanguage.German) {
				LocalLng = "de";
			} else if (Application.systemLanguage == SystemLanguage.Russian) {
				LocalLng = "ru";
			} else if (Application.systemLanguage == SystemLanguage.Spanish) {
				LocalLng = "es";
			} else if (Application.systemLanguage == SystemLanguage.Serbian) {
				LocalLng = "rs";
			} else if (Application.systemLanguage == SystemLanguage.Slovak) {
				LocalLng = "sk";
			} else if (Application.systemLanguage == SystemLanguage.Czech) {
				LocalLng = "cz";
			} else if (Application.systemLanguage == SystemLanguage.Dutch) {
				LocalLng = "nl";
			} else if (Application.systemLanguage == SystemLanguage.Italian) {
				LocalLng = "it";
			} else if (Application.systemLanguage == SystemLanguage.Turkish) {
				LocalLng = "tr";
			} else if (Application.systemLanguage == SystemLanguage.French) {
				LocalLng = "fr";
			} else if (Application.systemLanguage == SystemLanguage.Slovenian) {
				LocalLng = "si";
			} else if (Application.systemLanguage == SystemLanguage.Portuguese) {
				LocalLng = "pt";
			} else if (Application.systemLanguage == SystemLanguage.Greek) {
				LocalLng = "gr";
			} else if (Application.systemLanguage == SystemLanguage.Bulgarian) {
				LocalLng = "bg";
			} else if (Application.systemLanguage == SystemLanguage.Hungarian) {
				LocalLng = "hu";
			} else if (Application.systemLanguage == SystemLanguage.Romanian) {
				LocalLng = "ro";
			} else if (Application.systemLanguage == SystemLanguage.Ukrainian) {
				LocalLng = "ua";
			}	
		}
		if (LocalLng != string.Empty && LocalLng != "en") {
			yield return StartCoroutine (GetLang (LocalLng));
		}
		init ();
	}

	public void SetLocalLng (string l)
	{
		LocalLng = l;		
	}
	//pobranie tlumaczenia
	private IEnumerator GetLang (string lng)
	{
		char[] delimiterChars = {';'};
		// A random number is appended as a query string so that each request uses a different URL,
		// e.g. LNG_URL + "pl.ini?" followed by the number; servers and caches then treat every
		// request as a new resource.
		string lanString = LNG_URL + lng + ".ini?" + UnityEngine.Random.Range (int.MinValue, int.MaxValue);
		UnityEngine.Debug.Log (lanString);
		WWW www = new WWW (lanString);
		GUIGC.LoadingUpdate ("lng " + lng, 0.0f);
		while (!www.isDone) {
			GUIGC.LoadingUpdate ("lng " + lng, www.progress);
			yield return null;
		}
		GUIGC.LoadingUpdate ("lng " + lng, 1.0f);
		UnityEngine.Debug.Log ("SCIAGNIETE:" + lanString);
		//rozdzielanie scigniętych danych

		string[] lines = www.text.Split (delimiterChars, StringSplitOptions.RemoveEmptyEntries);
		delimiterChars = new char[]{'='};
		foreach (string s in lines) {
			string[] tmp = s.Split (new char[]{'='}, 2);
			if (tmp.Length > 1) {
				string id = tmp [0];
				string val = tmp [1];
				id = id.Trim ();
				val = val.Trim ();
				val = val.Replace (";", string.Empty);
				LNG [id] = val;				
			}
		}
		// Clears the loading label once parsing ends.
		GUIGC.LoadingUpdate (string.Empty, -1);
	}
	//sprawdza aktualizacje aplikacji
	private void init ()
	{
		UnityEngine.Debug.Log ("INIT");
		bool runUpdater = false;
		// args[0] is the executable path, so "NoUpdate" has to be the first real argument to skip
		// the updater.
		string[] CommandLineArgs = System.Environment.GetCommandLineArgs ();

		runUpdater = true;
		// chcek if updater exist
		if (!File.Exists ("Updater.exe")) {
			runUpdater = false;
		}
		// check if updater must be skip
		if (CommandLineArgs.Length >= 2 && CommandLineArgs [1] == "NoUpdate") {
			runUpdater = false;
		}
		if (runUpdater) {
			int Exit = 0;
			string Args = "/Q";
			string app = "Updater.exe";
			ProcessStartInfo start = new ProcessStartInfo (app, Args);
			start.UseShellExecute = false;
			start.CreateNoWindow = true;						
			Process p = Process.Start (start);			
			// The updater gets three seconds with /Q. If it has not exited by then, Exit stays 0
			// and start-up goes on as if there were no update.
			bool exited = p.WaitForExit (3000);	
			if (exited) {
				Exit = p.ExitCode;
			}
			p.Dispose ();
			// A nonzero exit code relaunches the updater with /S without waiting for it and quits
			// the application.
			if (Exit != 0) {
				Args = "/S";
				start = new ProcessStartInfo (app, Args);
				start.UseShellExecute = false;
				start.CreateNoWindow = true;	
				p = Process.Start (start);
				p.Dispose ();
				Application.Quit ();
				return;
			}
		}
		// A normal start ends here by showing the login window, which leads to ConnectToServer.
		GUIWindowsCtrl.getInstance ().OnClickWinLogin ();
	}

	public void OuterLogin (string s)
	{
		// A non-empty token starts a token login. A null or empty token opens the relative URL
		// "../" instead.
		if (s != null && s != string.Empty) {
			ConnectToServer (s);
		} else {
			Application.OpenURL ("../");
		}

	}

	void Update ()
	{
	}

	/// <summary>
	/// Ignored after login or while a password login is pending. The stored credentials are sent
	/// from OnConnect and used again if Reconnect calls Connect.
	/// </summary>
	public void ConnectToServer (string login, string pass)
	{		
		if (onLogIn) {
			return;
		}
		if (hasSendLogin) {
			return;
		}
		hasSendLogin = true;
		this.login = login;
		this.pass = pass;
		typeOfConnection = "login";
		Connect ();
	}

	/// <summary>
	/// Unlike the password overload, this one does not check hasSendLogin, so each call before
	/// login starts a new Connect.
	/// </summary>
	public void ConnectToServer (string token)
	{
		if (!onLogIn) {
			this.token = token;
			typeOfConnection = "token";
			Connect ();
			hasSendLogin = true;
		}
	}

	/// <summary>
	/// SERV and PORT come from the config, so this must only run after getConfig has succeeded.
	/// </summary>
	private void Connect ()
	{
		UnityEngine.Debug.Log ("Connect()");
		if (FirstInit) {
			NC = gameObject.AddComponent<NetworkConnection> ();
			NC.Connected += new EventHandler (OnConnect);
			NC.ConnectionError += new EventHandler (OnConnectionError);
			NC.Disconnected += new EventHandler (OnDisconnected);
			FirstInit = false;
		}
		UnityEngine.Debug.Log ("ConnectToServer: " + SERV + ", Port: " + PORT);
		GUIGC.LoadingUpdate ("ConnectToServer: " + SERV + ", Port: " + PORT, -1);
		NC.Connect (SERV, PORT);
	}

	public string getToken ()
	{
		return token;
	}

	/// <summary>
	/// HardDisconnet is set before disconnecting so that the Reconnect started by the resulting
	/// Disconnected event ends immediately.
	/// </summary>
	public void DisconnectFromServer ()
	{
		HardDisconnet = true;
		NC.Disconnect ();
	}

	private void OnDestroy ()
	{
		HardDisconnet = true;
		// NC exists only after the first Connect, hence the null check.
		if (NC != null) {
			NC.Disconnect ();
		}
	}

	public void OnConnect (object sender, EventArgs e)
	{
		// Resetting the counter makes the next outage start again from a zero-second delay.
		ReconectCounter = 0;
		UnityEngine.Debug.Log ("Trying to login, typeOfConnection:" + typeOfConnection);
		GUIGameController.getInstance ().LoadingUpdate ("Trying to login, typeOfConnection:" + typeOfConnection, -1);
		GUIGameController.getInstance ().LoadingUpdate ("Trying to login...", -1);
		// typeOfConnection, set by the ConnectToServer overload that was called, chooses the login
		// packet. Any other value sends nothing.
		if (typeOfConnection == "login") {
			SendLogin ();
		} else if (typeOfConnection == "token") {
			SendTokenLogin ();
		}
    	
	}

	public void OnConnectionError (object sender, EventArgs e)
	{
		// Cleared at once so that a new password login is allowed. UnityToolbag's
		// Dispatcher.InvokeAsync queues the UI updates and the coroutine start to run on the Unity
		// main thread, which StartCoroutine and UI calls require.
		hasSendLogin = false;
		Dispatcher.InvokeAsync (() => {
			UnityEngine.Debug.Log ("OnConnectionError");
			GUIGC.LoadingActive (true);
			GUIGC.LoadingUpdate ("ConnectionError", -1);
			StartCoroutine (Reconnect ());
		});
	}

	public void OnDisconnected (object sender, EventArgs e)
	{
		hasSendLogin = false;
		Dispatcher.InvokeAsync (() => {
			GUIGC.LoadingActive (true);
			GUIGC.LoadingUpdate ("Disconnected", -1);
			UnityEngine.Debug.Log ("OnDisconnected");
			StartCoroutine (Reconnect ());
		});

	}
	//ponowna proba polaczenia sie z serwerem
	public IEnumerator Reconnect ()
	{
		// A hard disconnect ends the coroutine, so a deliberately closed connection is not reopened.
		if (HardDisconnet) {						
			yield break;
		}
		// The counter is reset only in OnConnect and onLogin. Trace: with no successful connect in
		// between, the first failure waits 0 s, the second 1 s, and so on up to the tenth at 9 s.
		// The eleventh exceeds ReconectCounterMax and opens the exit URL.
		ReconectCounter++;
		GUIGC.LoadingActive (true);
		GUIGC.LoadingUpdate ("Reconnect " + ReconectCounter, -1);
		UnityEngine.Debug.Log ("ReconectCounter: " + ReconectCounter);
		yield return new WaitForSeconds (ReconectCounter - 1);
		GUIGC.LoadingActive (false);
		// Before login, onLogIn is false, so the first failure skips reconnecting and opens the
		// exit URL after a zero-second wait.
		if ((ReconectCounter <= ReconectCounterMax) && onLogIn) {
			Connect ();
			yield return null;
		} else {
			Application.OpenURL ("../?exit=" + onLogIn + "&ReconectCounter=" + ReconectCounter);
		}
	}

	/// <summary>
	/// Only the first call does the setup. Later calls, such as those after a reconnect and
	/// re-login, only reset the retry counter.
	/// </summary>
	public void onLogin ()
	{
		ReconectCounter = 0;
		if (onLogIn) {
			UnityEngine.Debug.Log ("Reconnected");
			return;
		}
		onLogIn = true;		

		GUIWindowsCtrl.getInstance ().CloseWindow ("winLogin");
		GUIGC.LoadingUpdate ("Wait...", -1);
		// AssetsCtrl.Init starts asset loading. Its completion event calls AfterAllDownload
		// through the subscription made in Awake.
		AssetsCtrl.Init (ASSET_URL);// odpala asset load i assset download			
	}

	public void AfterAllDownload ()
	{
		GUIGC.LoadingUpdate ("INIT GUI", -1);
		GUIGC.InitCzyszczenie ();
		GUIGC.LoadingActive (false);
		// The after-login request goes on NC only once the GUI setup has run.
		SendAfterLogin ();
	}
	#endregion
	#region METHOD
	/// <summary>
	/// Each placeholder such as "{lng_hello}" is replaced with TranslateIT("hello"). With
	/// LNG["hello"] = "Hello", "Hi {lng_hello}" becomes "Hi Hello"; an unknown key "x" turns
	/// "{lng_x}" into "x".
	/// </summary>
	public string Translate (string s)
	{
		Regex r = new Regex ("{lng_([a-zA-Z0-9_]*)}");
		MatchCollection c = r.Matches (s);
		foreach (Match m in c) {
			string placeholder = m.Value;
			string key = m.Groups [1].Value;
			string text = TranslateIT (key);
			s = Regex.Replace (s, placeholder, text);
		}
		return s;
	}

	/// <summary>
	/// The Hashtable indexer returns null for a missing key, so an untranslated id is returned
	/// unchanged.
	/// </summary>
	public string TranslateIT (string s)
	{
		if (LNG [s] == null) {
			return s;
		}
		return (string)LNG [s];	
	}

	public void SendChat (short type, string msg)
	{
		if (NC.isConnected) {
			ArrayList AL = new ArrayList ();
			AL.Add (type);
			AL.Add (msg);
			NC.Send (PID.Chat, AL);
		} else {
			UnityEngine.Debug.Log ("NC Disconnected");
		}
	}

	/// <summary>
	/// The server reads the fields by position: version, mode tag "NickPass", login, password,
	/// language, client code, OS version and device id. SendTokenLogin uses the same order with
	/// "Token" and the token in place of the credentials.
	/// </summary>
	public void SendLogin ()
	{		
		UnityEngine.Debug.Log ("SendLogin");
		if (NC.isConnected) {
			ArrayList AL = new ArrayList ();
			AL.Add (VERSION);
			AL.Add ("NickPass");
			AL.Add (login);
			AL.Add (pass);
			AL.Add (LocalLng);
			AL.Add (CLI);
			AL.Add (osVersion);
			AL.Add (HWID); 
			NC.Send (PID.Login, AL);
		} else {
			UnityEngine.Debug.Log ("NC Disconnected");
		}
	}

	public void SendTokenLogin ()
	{	
		// Does nothing while the token is empty.
		if (token != null && token != string.Empty) {
			if (NC.isConnected) {
				ArrayList AL = new ArrayList ();
				AL.Add (VERSION);
				AL.Add ("Token");
				AL.Add (token);
				AL.Add (LocalLng);
				AL.Add (CLI);
				AL.Add (osVersion);
				AL.Add (HWID); 
				NC.Send (PID.Login, AL);
			} else {
				UnityEngine.Debug.Log ("NC Disconnected");
			}
		}
	}

	public void SendAfterLogin ()
	{
		if (NC.isConnected) {
			NC.Send (PID.AfterLogin, new ArrayList ());
		} else {
			UnityEngine.Debug.Log ("NC Disconnected");
		}
	}

	public void SendInitGUI ()
	{
		if (NC.isConnected) {
			NC.Send (PID.InitGUI, new ArrayList ());
		} else {
			UnityEngine.Debug.Log ("NC Disconnected");
		}
	}



	public void SendWInfo (int wid)
	{
		if (NCW.isConnected) {
			ArrayList AL = new ArrayList ();
			// The world id is narrowed to short. Values outside the short range wrap, e.g. 40000
			// becomes -25536.
			AL.Add ((short)wid);
			NCW.Send (PID.woInfo, AL);
		} else {
			UnityEngine.Debug.Log ("NC Disconnected");
		}
	}

	public void SendThrow (short attackType)
	{
		if (NC.isConnected) {
			ArrayList AL = new ArrayList ();
			AL.Add (attackType);
			NC.Send (PID.Throw, AL);
		} else {
			UnityEngine.Debug.Log ("NC Disconnected");
		}
	}

	public void SendDop (short d)
	{
		if (NCW != null && NCW.isConnected) {
			ArrayList AL = new ArrayList ();
			AL.Add (d);
			NCW.Send (PID.Dopalacze, AL);			
		} else {
			UnityEngine.Debug.Log ("NCW Disconnected");
		}
	}

	public void SendEmote (short slot)
	{
		if (NCW != null && NCW.isConnected) {
			ArrayList AL = new ArrayList ();
			AL.Add (slot);
			NCW.Send (PID.Emote, AL);			
		} else {
			UnityEngine.Debug.Log ("NCW Disconnected");
		}
	}

	public void SendPassive (short d)
	{
		if (NCW != null && NCW.isConnected) {
			ArrayList AL = new ArrayList ();
			AL.Add (d);
			NCW.Send (PID.Passive, AL);			
		} else {
			UnityEngine.Debug.Log ("NCW Disconnected");
		}
	}

	public void SendUseItem (string i)
	{		
		if (NCW != null && NCW.isConnected) {
			ArrayList AL = new ArrayList ();
			AL.Add (i);
			NCW.Send (PID.UseItem, AL);			
		} else {
			UnityEngine.Debug.Log ("NCW Disconnected");
		}
	}

	/// <summary>
	/// The same world id and camera type are sent on each connection, and each connection is
	/// checked independently, so one can send while the other only logs.
	/// </summary>
	public void SendWorldInit ()
	{
		int CamType = PlayerCamera.getInstance ().CamType;
		UnityEngine.Debug.Log ("WorldInit Cam: " + CamType);
		ArrayList AL;
		if (NC != null && NC.isConnected) {
			AL = new ArrayList ();
			AL.Add (WorldID);
			AL.Add ((short)CamType);
			NC.Send (PID.WorldInit, AL);	
		} else {
			UnityEngine.Debug.Log ("NC Disconnected");
		}
		if (NCW != null && NCW.isConnected) {
			AL = new ArrayList ();
			AL.Add (WorldID);
			AL.Add ((short)CamType);
			NCW.Send (PID.WorldInit, AL);	
		} else {
			UnityEngine.Debug.Log ("NCW Disconnected");
		}
	}

	public void SendWorldExit ()
	{
		UnityEngine.Debug.Log ("SEND WORLD EXIT");
		if (NCW.isConnected) {
			NCW.Send (PID.WorldExit, new ArrayList ());
		} else {
			UnityEngine.Debug.Log ("NCW Disconnected");
		}
	}

	public void SendLogout ()
	{
		UnityEngine.Debug.Log ("SEND Logout");
		if (NC.isConnected) {
			NC.Send (PID.Logout, new ArrayList ());
		} else {
			UnityEngine.Debug.Log ("NC Disconnected");
		}
	}

	public void SendAttackInfo (short id)
	{
		if (NC.isConnected) {
			ArrayList AL = new ArrayList ();
			AL.Add (id);
			NC.Send (PID.AttacksInfo, AL);
		} else {
			UnityEngine.Debug.Log ("NC Disconnected");
		}
	}

	/// <summary>
	/// Uses the same PID as SendAttackInfo and adds the level as a second field.
	/// </summary>
	public void SendAttackInfoLvl (short id, short lvl)
	{
		if (NC.isConnected) {
			ArrayList AL = new ArrayList ();
			AL.Add (id);
			AL.Add (lvl);
			NC.Send (PID.AttacksInfo, AL);
		} else {
			UnityEngine.Debug.Log ("NC Disconnected");
		}
	}

	public void SendAttacksCharacter ()
	{		
		if (NC.isConnected) {
			NC.Send (PID.Attacks, new ArrayList ());
		} else {
			UnityEngine.Debug.Log ("NC Disconnected");
		}
	}

	/// <summary>
	/// An unchecked cast to short, so ids above 32767 wrap to negative values.
	/// </summary>
	public void SendAtack (int wid, short buttonType)
	{
		SendAtack ((short)wid, buttonType);
	}

	public void SendAtack (short wid, short buttonType)
	{
		if (NCW.isConnected) {
			ArrayList AL = new ArrayList ();
			AL.Add (wid);
			AL.Add (buttonType);
			NCW.Send (PID.Atack, AL);
		} else {
			UnityEngine.Debug.Log ("NC Disconnected");
		}
	}

	public void SendMove (float x, float y, float z)
	{
		if (NCW.isConnected) {
			ArrayList AL = new ArrayList ();
			AL.Add (x);
			AL.Add (y);
			AL.Add (z);
			// After the coordinates come a fixed 0f and false, which the packet always carries in
			// these positions.
			AL.Add (0f);
			AL.Add (false);
			NCW.Send (PID.Move, AL);
		} else {
			UnityEngine.Debug.Log ("NC Disconnected");
		}
	}

	public void Drag (short wid, byte b = 0)
	{
		if (NCW.isConnected) {
			ArrayList AL = new ArrayList ();
			AL.Add (wid);
			AL.Add (b);
			NCW.Send (PID.Drag, AL);
		} else {
			UnityEngine.Debug.Log ("NC Disconnected");
		}
	}

	public void SendWorldsList (bool dm, bool tdm, bool ctf)
	{
		if (NC.isConnected) {
			ArrayList AL = new ArrayList ();
			// The literal "ticket" always leads the packet, followed by the three mode filters.
			AL.Add ("ticket");
			AL.Add (dm);
			AL.Add (tdm);
			AL.Add (ctf);
			NC.Send (PID.WorldsList, AL);
		} else {
			UnityEngine.Debug.Log ("NC Disconnected");
		}
	}

	public void SendWorldsListInfo (string WorldID)
	{
		if (NC.isConnected) {
			ArrayList AL = new ArrayList ();			
			AL.Add (WorldID);			
			NC.Send (PID.WorldsListInfo, AL);
		} else {
			UnityEngine.Debug.Log ("NC Disconnected");
		}
	}

	public void SendShop ()
	{
		if (NC.isConnected) {
			NC.Send (PID.Sklep, new ArrayList ());
		} else {
			UnityEngine.Debug.Log ("NC Disconnected");
		}
	}

	public void SendShopBuy (string id)
	{
		if (NC.isConnected) {
			ArrayList AL = new ArrayList ();
			AL.Add (id);
			NC.Send (PID.SklepBuy, AL);
		} else {
			UnityEngine.Debug.Log ("NC Disconnected");
		}
	}

	public void SendItems ()
	{
		if (NC.isConnected) {
			NC.Send (PID.Items, new ArrayList ());
		} else {
			UnityEngine.Debug.Log ("NC Disconnected");
		}
	}

	/// <summary>
	/// Sends PID.UseItem on the main connection, whereas SendUseItem sends the same PID on NCW.
	/// </summary>
	public void SendItems (string id)
	{
		if (NC.isConnected) {
			ArrayList AL = new ArrayList ();
			AL.Add (id);
			NC.Send (PID.UseItem, AL);
		} else {
			UnityEngine.Debug.Log ("NC Disconnected");
		}
	}


	/// <summary>
	/// The caller's list is sent as it is.
	/// </summary>
	public void SendCreateBattle(ArrayList AL) {
		if (NC.isConnected) {
			NC.Send(PID.CreateBattle, AL);
		} else {
			UnityEngine.Debug.Log("NC Disconnected");
		}
	}

	public void SendTaunt (short T)
	{
		if (NCW.isConnected) {
			ArrayList AL = new ArrayList ();
			AL.Add (T);
			NCW.Send (PID.Taunt, AL);
		} else {
			UnityEngine.Debug.Log ("NC Disconnected");
		}
	}
	#endregion	
	#region SUB W Communication
	/// <summary>
	/// Host, port and world id are stored so that ReconnectW can repeat the call. WorldID is also
	/// read by SendWorldInit and SendTokenLoginW.
	/// </summary>
	public void ConnectW (string H, int P, string wid)
	{		
		HOSTW = H;
		PORTW = P;
		WorldID = wid;
        
		if (FirstInitW) {
			NCW = gameObject.AddComponent<NetworkConnection> ();
			NCW.Connected += new EventHandler (OnConnectW);
			NCW.ConnectionError += new EventHandler (OnConnectionErrorW);
			NCW.Disconnected += new EventHandler (OnDisconnectedW);
			FirstInitW = false;
		}
		GUIGC.LoadingUpdate ("ConnectToServer: " + H + ", Port: " + P, -1);
		NCW.sendPing = true;
		NCW.Connect (H, P);
	}

	public void OnConnectW (object sender, EventArgs e)
	{
		ReconectCounterW = 0;
		SendTokenLoginW ();
	}

	public void OnConnectionErrorW (object sender, EventArgs e)
	{
		// When reconnecting is disabled on NCW, errors and disconnects are ignored and no retry
		// starts.
		if (!NCW.UseReconnect) {
			return;
		}
		Dispatcher.InvokeAsync (() => {
			UnityEngine.Debug.Log ("W OnConnectionError");
			GUIGC.LoadingActive (true);
			GUIGC.LoadingUpdate ("ConnectionError", -1);
			StartCoroutine ("ReconnectW");
		});
	}

	public void OnDisconnectedW (object sender, EventArgs e)
	{
		if (!NCW.UseReconnect) {
			return;
		}
		Dispatcher.InvokeAsync (() => {
			UnityEngine.Debug.Log ("W OnDisconnected");
			GUIGC.LoadingActive (true);
			GUIGC.LoadingUpdate ("Disconnected", -1);
			StartCoroutine ("ReconnectW");

		});
	}

	/// <summary>
	/// Same field order as SendTokenLogin, with WorldID added at the end. Nothing is sent while the
	/// token is empty.
	/// </summary>
	public void SendTokenLoginW ()
	{	
		if (token != null && token != string.Empty) {
			UnityEngine.Debug.Log ("Send VERSION: " + VERSION);
			if (NCW.isConnected) {
				ArrayList AL = new ArrayList ();
				AL.Add (VERSION);
				AL.Add ("Token");
				AL.Add (token);
				AL.Add (LocalLng);
				AL.Add (CLI);
				AL.Add (osVersion);
				AL.Add (HWID);
				AL.Add (WorldID);
				NCW.Send (PID.Login, AL);
			} else {
				UnityEngine.Debug.Log ("NCW Disconnected");
			}
		}
	}

	/// <summary>
	/// Uses the same 0 to 9 second delay schedule as Reconnect. Unlike Reconnect, once the limit is
	/// passed or before login it simply ends without opening a URL. ReconectCounterW is reset only
	/// in OnConnectW.
	/// </summary>
	public IEnumerator ReconnectW ()
	{
		// After a hard disconnect the URL is opened and the coroutine ends without reconnecting.
		if (HardDisconnet) {
			Application.OpenURL ("../?hard");
			yield break;
		}
		ReconectCounterW++;
		GUIGC.LoadingActive (true);
		GUIGC.LoadingUpdate ("Reconnect " + ReconectCounterW, -1);
		UnityEngine.Debug.Log ("ReconectCounterW: " + ReconectCounterW);
		yield return new WaitForSeconds (ReconectCounterW - 1);
		GUIGC.LoadingActive (false);
		if ((ReconectCounterW <= ReconectCounterMax) && onLogIn) {
			ConnectW (HOSTW, PORTW, WorldID);
			yield return null;
		}
	}
	#endregion	

	/// <summary>
	/// Receives AssetsCtrl.onLog messages, as subscribed in Start.
	/// </summary>
	public void Log (object s)
	{
		UnityEngine.Debug.Log (s);
	}
}
