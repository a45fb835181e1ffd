extern alias server;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using server::GameServer;
using UnityEngine;
using Xunit;

/// <summary>Start-up, log in, assets, lobby, keep-alive, log out.</summary>
public class SessionTests : GameTest
{
	/// <summary>
	/// Read fresh on every call because config, login and asset status and errors all go through
	/// this one label, which changes while a test waits.
	/// </summary>
	static string LoadingText
	{
		get { return Scene.Get<UILabel>("GUI/Loading/Nazwa").text; }
	}

	/// <summary>Start-up with the loading screen and the login window only (no lobby HUD).</summary>
	void StartToLogin(string data = null)
	{
		// With data null the server uses its usual data; a path from CopyOfServerData serves a
		// modified copy.
		StartServer(data);
		Scene.Loading();
		Scene.Window<winLogin>("Nick:UIInput", "Pass:UIInput", "CheckboxRemember:UIToggle");
		StartScene.Create();
		// Disabling the controller keeps the lobby HUD's own updates out of tests that stop at the
		// login window.
		Scene.Get<GUIGameController>("GUI").enabled = false;
	}

	[Fact]
	public void StartUpLoadsConfigAndLanguagesAndOpensTheLoginWindowWithTheRememberedNick()
	{
		// Set before start-up so the login window has a remembered nick and checkbox to read when
		// it opens.
		PlayerPrefs.SetString("Nick", "tester");
		PlayerPrefs.SetString("CheckboxRemember", "true");
		StartToLogin();
		// Switches the local language so the translation checks below come from that language's
		// file.
		UC.SetLocalLng("pl");
		winLogin login = Scene.Get<winLogin>("Windows/winLogin");
		// Config and language files load asynchronously, so the test waits for the window before
		// reading it.
		Assert.True(Run(() => login.gameObject.activeSelf));

		Assert.Equal("tester", login.transform.Find("Nick").GetComponent<UIInput>().value);
		Assert.True(login.transform.Find("CheckboxRemember").GetComponent<UIToggle>().value);
		Assert.Equal("Zaloguj", UC.TranslateIT("Login"));
		Assert.Equal("cash", UC.TranslateIT("Kasa"));
		// Translate replaces each {lng_X} placeholder; a key with no entry comes back bare, so
		// "{lng_Missing}" becomes "Missing".
		Assert.Equal("Zaloguj, Missing", UC.Translate("{lng_Login}, {lng_Missing}"));

		// config.txt's host and port: the login goes to this server's lobby.
		login.transform.Find("Pass").GetComponent<UIInput>().value = "secret";
		login.BT_LOGIN();
		Received sent = Sent("lobby", "Login");
		// The first five values are checked in order: a fixed string, the login kind, the typed
		// nick and password, and the language set above.
		Assert.Equal(new object[] { "1.49", "NickPass", "tester", "secret", "pl" }, sent.Values.GetRange(0, 5).ToArray());
		// Remembered: the nick, never the password.
		Assert.Equal("tester", PlayerPrefs.GetString("Nick"));
		// PlayerPrefs returns "" for a key that was never set, so this shows the password was not
		// stored.
		Assert.Equal("", PlayerPrefs.GetString("Pass"));
	}

	[Fact]
	public void AConfigThatCannotBeHadIsShownOnTheLoadingScreen()
	{
		string data = CopyOfServerData();
		File.Delete(Path.Combine(data, "www/game/config.txt"));
		StartToLogin(data);
		// Deleting config.txt from the copy makes start-up fail, and the error appears on the
		// loading label.
		Assert.True(Run(() => LoadingText.StartsWith("ERROR: Config")));
	}

	[Fact]
	public void ATranslationKeepsTheEqualsSignsOfItsText()
	{
		string data = CopyOfServerData();
		// The value contains its own '=' signs, so the key must end at the first one. "Rule=1 win
		// = 3 points;" gives key "Rule" and value "1 win = 3 points", with the trailing ';'
		// dropped.
		File.AppendAllText(Path.Combine(data, "www/lang/en.ini"), "Rule=1 win = 3 points;\n");
		StartToLogin(data);
		Assert.True(Run(() => Scene.Get<winLogin>("Windows/winLogin").gameObject.activeSelf));
		Assert.Equal("1 win = 3 points", UC.TranslateIT("Rule"));
	}

	[Fact]
	public void TheRightPasswordLogsInClosesTheLoginWindowAndStartsTheAssetDownload()
	{
		StartToLogin();
		LogIn("tester", "secret");
		// Only the UID is waited for. The other fields are checked without waiting, so the test
		// expects them to be set by the same answer.
		Assert.True(Run(() => Me.UID == 101));

		Assert.Equal("tester", Me.Nick);
		Assert.Equal(7, Me.SojID);
		Assert.Equal(21, Me.TeamID);
		Assert.Equal("tok-tester", UC.token);
		Assert.False(Scene.Get<winLogin>("Windows/winLogin").gameObject.activeSelf);
		// Any of the three stage prefixes is accepted because the stage showing at that moment
		// depends on timing.
		Assert.True(Run(() => LoadingText.StartsWith("Check: ") || LoadingText.StartsWith("Download: ") || LoadingText.StartsWith("Load: ")));
	}

	[Fact]
	public void AWrongPasswordShowsTheTranslatedErrorAndAllowsAnotherTry()
	{
		StartToLogin();
		LogIn("tester", "wrong");
		Assert.True(Run(() => LoadingText == "Wrong nick or password"));
		// A failed login leaves the UID at 0 and the login window usable.
		Assert.Equal(0, Me.UID);

		Scene.Get<winLogin>("Windows/winLogin").BT_LOGIN();
		// Pressing again must send a second Login packet, so the count reaches 2.
		Assert.True(Run(() => Server.Received.FindAll(r => r.Pid == "Login").Count == 2));
	}

	[Fact]
	public void OuterLoginLogsInWithTheToken()
	{
		StartToLogin();
		Assert.True(Run(() => Scene.Get<winLogin>("Windows/winLogin").gameObject.activeSelf));
		UC.OuterLogin("tok-tester");
		Assert.True(Run(() => Me.UID == 101));
		// Values 1 and 2 of the Login packet carry the login kind and the token, where a password
		// login carries "NickPass" and the nick.
		Assert.Equal(new object[] { "Token", "tok-tester" }, Sent("lobby", "Login").Values.GetRange(1, 2).ToArray());
	}

	[Fact]
	public void TheAssetsDownloadWithProgressThenAfterLoginIsSent()
	{
		int completed = 0;
		// Subscribed before start-up so that no completion can be missed.
		AssetsCtrl.onComplete += () => completed++;
		StartToLogin();
		HashSet<string> shown = new HashSet<string>();
		LogIn("tester", "secret");
		// Each poll records the loading text together with the percent label, so progress states
		// that show only briefly are still captured.
		Assert.True(Run(() => { shown.Add(LoadingText + " " + Scene.Get<UILabel>("GUI/Loading/Procent").text); return completed > 0; }));
		// A condition that is never true just lets the limit pass, so a second completion would
		// have time to happen.
		Run(() => false, 30);

		Assert.Equal(1, completed);
		// The backreference \1 requires the done and total counts to match: "Download: 5/5 100%"
		// matches, "Download: 4/5 100%" does not.
		Assert.Contains(shown, s => System.Text.RegularExpressions.Regex.IsMatch(s, @"^Download: (\d+)/\1 100%$"));
		Assert.Contains("hit", AssetsCtrl.getAll<AudioClip>("sounds").ConvertAll(c => c.name));
		Assert.NotNull(Sent("lobby", "AfterLogin"));
	}

	[Fact]
	public void AnAssetListThatCannotBeHadIsRetriedAndReported()
	{
		string data = CopyOfServerData();
		File.Delete(Path.Combine(data, "www/assets/Win/list.txt"));
		List<string> errors = new List<string>();
		AssetsCtrl.onError += e => errors.Add(e);
		// The same set-up as StartToLogin, spelled out so onError is subscribed before anything
		// starts.
		StartServer(data);
		Scene.Loading();
		Scene.Window<winLogin>("Nick:UIInput", "Pass:UIInput", "CheckboxRemember:UIToggle");
		StartScene.Create();
		Scene.Get<GUIGameController>("GUI").enabled = false;
		LogIn("tester", "secret");
		// Five errors in all are expected: four attempts that report their number, then a final
		// message giving up.
		Assert.True(Run(() => errors.Count == 5, 3000));

		Assert.StartsWith("ERROR: Download list (4)", errors[3]);
		Assert.StartsWith("ERROR: Download list, try later.", errors[4]);
		Assert.StartsWith("ERROR: Download list, try later.", LoadingText);
		// After the list gives up, AfterLogin must not follow within the short limit.
		Assert.Null(Sent("lobby", "AfterLogin", 200));
	}

	[Fact]
	public void ASecondInitLoadsThePacksAgainAndAnUnknownAssetSpawnsNothing()
	{
		int completed = 0;
		int[] loaded = new int[2];
		AssetsCtrl.onComplete += () => completed++;
		// Keeps only the last progress report, current and total, so after completion both should
		// equal the pack count.
		AssetsCtrl.onProgressLoad += (name, curent, all, p) => { loaded[0] = curent; loaded[1] = all; };
		StartToLogin();
		LogIn("tester", "secret");
		Assert.True(Run(() => completed == 1, 3000));
		int packs = loaded[1];
		Assert.Equal(packs, loaded[0]);

		// Spawn returns null for a name no loaded pack holds.
		Assert.Null(AssetsCtrl.Spawn("NoSuchAsset"));
		// A second Init with the same assets address must load every pack again and complete a
		// second time with the same counts.
		AssetsCtrl.Init("http://127.0.0.1:" + Server.HttpPort + "/assets/");
		Assert.True(Run(() => completed == 2, 3000));
		Assert.Equal(new[] { packs, packs }, loaded);
		Assert.Contains("hit", AssetsCtrl.getAll<AudioClip>("sounds").ConvertAll(c => c.name));
	}

	[Fact]
	public void AnEmptyAssetListFinishesTheLoad()
	{
		string data = CopyOfServerData();
		// An empty list means no packs to fetch, and the load must still finish and send
		// AfterLogin.
		File.WriteAllText(Path.Combine(data, "www/assets/Win/list.txt"), "");
		StartToLogin(data);
		LogIn("tester", "secret");
		Assert.NotNull(Sent("lobby", "AfterLogin", 3000));
	}

	[Fact]
	public void AManifestThatCannotBeHadIsReported()
	{
		string data = CopyOfServerData();
		// Adds a name whose manifest the server does not have, and the error names it.
		File.AppendAllText(Path.Combine(data, "www/assets/Win/list.txt"), "\nmissing\n");
		StartToLogin(data);
		LogIn("tester", "secret");
		Assert.True(Run(() => LoadingText.StartsWith("ERROR: Download manifest missing"), 3000));
		Assert.Null(Sent("lobby", "AfterLogin", 200));
	}

	[Fact]
	public void APackThatCannotBeHadIsReportedAndTheLobbyIsNotEntered()
	{
		string data = CopyOfServerData();
		// Removing one pack file must stop the load with an exact error naming that pack, before
		// the lobby.
		File.Delete(Path.Combine(data, "www/assets/Win/main/sounds"));
		StartToLogin(data);
		LogIn("tester", "secret");
		Assert.True(Run(() => LoadingText == "ERROR Download: sounds", 3000));
		Assert.Null(Sent("lobby", "AfterLogin", 200));
	}

	[Fact]
	public void TheLobbyLevelLoadsAskForTheGuiAndShowsWhatTheServerSent()
	{
		EnterLobby();
		Transform b = GameObject.Find("GUI").transform.Find("BottomGUI");
		// The GUI answer arrives asynchronously, so the test waits for the world-info row it adds
		// before reading any label.
		Assert.True(Run(() => b.Find("WorldInfoGrid/Grid").childCount == 1));

		// Numbers get thousands separators, and the "{Kasa}" placeholder is left as text in the
		// label.
		Assert.Equal("1,234,567 {Kasa}", b.Find("Kasa").GetComponent<UILabel>().text);
		Assert.Equal("50 {Tokeny}", b.Find("Tokeny").GetComponent<UILabel>().text);
		Assert.Equal("7 {Gold}", b.Find("Gold").GetComponent<UILabel>().text);
		Assert.Equal("LVL.12  150/600", b.Find("ExpLabel").GetComponent<UILabel>().text);
		// The bar is experience over the level's total: 150/600 = 0.25.
		Assert.Equal(0.25f, b.Find("ProgressExp").GetComponent<UIProgressBar>().value);
		Assert.Equal("42 (3)", b.Find("Rank/Val").GetComponent<UILabel>().text);
		Assert.Equal("[ffffff]01:05[-]", b.Find("Zegar").GetComponent<UILabel>().text);
		Assert.True(b.Find("PremiumKasa").gameObject.activeSelf);
		// The range allows the counter to have run down by up to ten since the answer set it.
		Assert.InRange(b.Find("PremiumKasa").GetComponent<DayTimeCounter>().TimeLeft, 259190, 259200);
		Assert.Equal("day", b.Find("PremiumKasa").GetComponent<DayTimeCounter>().Day);
		Assert.NotNull(b.Find("PromoGrid/Grid/Promo_Paczka"));
		Assert.Equal("WorldInfo_Event", b.Find("WorldInfoGrid/Grid").GetChild(0).name);
		Transform quickInfo = b.Find("QuickInfoGridContainer/QuickInfoGrid").GetChild(0);
		Assert.Equal("QI_DMTournament", quickInfo.Find("Img").GetComponent<UISprite>().spriteName);

		// The lobby reset translates the labels of hidden panels too, for when they show.
		UILabel hidden = Scene.Add(b, "TopPolice/Title:UILabel").GetComponent<UILabel>();
		hidden.text = "{lng_Login}";
		// Running the reset again with a hidden label added checks that it reaches labels whose
		// panel is inactive.
		Scene.Get<GUIGameController>("GUI").InitCzyszczenie();
		Assert.True(Run(() => hidden.text == UC.Translate("{lng_Login}")));
	}

	[Fact]
	public void TheWorldConnectionPingsEachSecondAndTheAnswerUpdatesTheLag()
	{
		EnterLobby();
		UC.ConnectW(StandInServer.Host, Server.WorldPort, "w1");
		// At least two world pings within the limit show a repeating timer, and the lobby link
		// must send none.
		Assert.True(Run(() => Server.Received.FindAll(r => r.Role == "world" && r.Pid == "Ping").Count >= 2, 6000));
		Assert.DoesNotContain(Server.Received, r => r.Role == "lobby" && r.Pid == "Ping");

		// An answer carrying a time long past makes a long round trip.
		Server.Push("world", "Ping", new ArrayList { 0 });
		// An answer stamped 0 makes the measured round trip long, so the average becomes positive.
		Assert.True(Run(() => UC.NCW.avgPing.average > 0));
		// The interpolation lag is the average ping divided by 1000.
		Assert.Equal(UC.NCW.avgPing.average / 1000f, NetworkInterpolatedTransform.LAG);
	}

	[Fact]
	public void ADestroyedWorldConnectionStopsPinging()
	{
		EnterLobby();
		UC.ConnectW(StandInServer.Host, Server.WorldPort, "w1");
		Assert.NotNull(Sent("world", "Ping", 6000));
		Object.Destroy(UC.NCW);
		// One frame lets the destroy take effect, and the short sleep lets any ping already under
		// way arrive before counting.
		StandInPlayer.Frame();
		Thread.Sleep(300);
		int pings = Server.Received.FindAll(r => r.Role == "world" && r.Pid == "Ping").Count;
		// The wait is longer than the ping period, so a running timer would have added pings.
		Thread.Sleep(2500);
		Assert.Equal(pings, Server.Received.FindAll(r => r.Role == "world" && r.Pid == "Ping").Count);
	}

	[Fact]
	public void AfterAHardDisconnectNeitherLinkIsOpenedAgain()
	{
		EnterLobby();
		UC.ConnectW(StandInServer.Host, Server.WorldPort, "w1");
		Assert.NotNull(Sent("world", "Login"));

		UC.DisconnectFromServer();
		UC.NCW.Disconnect();
		// Disconnecting both links leads to opening "../?hard".
		Assert.True(Run(() => StandInPlayer.OpenedUrls.Contains("../?hard")));
		Run(() => false, 300);
		// A single Login per role shows that neither link connected again.
		Assert.Single(Server.Received.FindAll(r => r.Role == "lobby" && r.Pid == "Login"));
		Assert.Single(Server.Received.FindAll(r => r.Role == "world" && r.Pid == "Login"));
	}

	[Fact]
	public void ADroppedLobbyLinkReconnectsWithAGrowingDelayAndGivesUpAfterTheTenthTry()
	{
		EnterLobby();
		List<float> attempts = new List<float>();
		// Records the time of each reconnect attempt from the client's log.
		StandInPlayer.Logged += (text, error) => { if (text.StartsWith("ReconectCounter: ")) attempts.Add(Time.time); };
		Server.Stop();
		// The drop is noticed when the next packet cannot be written.
		Assert.True(Run(() => {
			if (StandInPlayer.OpenedUrls.Count > 0)
				return true;
			// A stopped server is only noticed when a write fails, so a packet is sent each poll
			// while the link still looks connected.
			if (UC.NC.isConnected)
				UC.SendInitGUI();
			return false;
		}, 6000));

		// After giving up, the client opens a URL that carries the final counter of 11.
		Assert.Equal("../?exit=True&ReconectCounter=11", StandInPlayer.OpenedUrls[0]);
		Assert.Equal(11, attempts.Count);
		// Each gap between attempts must be longer than the gap before it, compared from the third
		// attempt on.
		for (int i = 2; i < 10; i++)
			Assert.True(attempts[i + 1] - attempts[i] > attempts[i] - attempts[i - 1], "the delay does not grow");
	}

	[Fact]
	public void LogoutIsSentAndTheAnswerQuitsTheGame()
	{
		EnterLobby();
		// The logout answer makes the client ask to quit, and a Logout packet must have gone out.
		Scene.Get<GUIGameController>("GUI").SendLogout();
		Assert.True(Run(() => StandInPlayer.QuitRequested));
		Assert.NotNull(Sent("lobby", "Logout"));
	}

	static string CopyOfServerData()
	{
		// A fresh GUID directory per call keeps tests that change their copy from affecting each
		// other.
		string copy = Path.Combine(Path.GetTempPath(), "server-data-" + System.Guid.NewGuid());
		// Only files are listed, so empty directories are not copied; each file's directory is
		// created before the copy.
		foreach (string file in Directory.GetFiles(ServerData, "*", SearchOption.AllDirectories)) {
			string target = Path.Combine(copy, Path.GetRelativePath(ServerData, file));
			Directory.CreateDirectory(Path.GetDirectoryName(target));
			File.Copy(file, target);
		}
		return copy;
	}
}
