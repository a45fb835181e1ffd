/*
 * Checks competition windows that are built from scene parts and filled from the server's canned
 * Windows replies. Each test enters the lobby and creates a window with Win or Nested, so its
 * children exist and its inspector fields are linked. It then opens the window through
 * GUIWindowsCtrl, a button or a server push, and waits for it with Opens. Rows, own-row marks and
 * button states are compared, and requests are matched with Asked against the text the server
 * logs. Row, Standings, Lobby, FightRows and AddFightParts hold the child specs, each a slash path
 * whose segments can name components after a colon.
 */
extern alias server;
using System.Collections;
using System.Collections.Generic;
using server::GameServer;
using UnityEngine;
using Xunit;

/// <summary>Leagues, cups, rankings, tournaments, friendly fights and the map, answered from
/// stubs/GameServer/data/windows. The user is tester: uid 101, alliance 7, country 3, club 12, team 21,
/// gold team 31.</summary>
public class CompetitionTests : GameTest
{
	static GUIWindowsCtrl Windows
	{
		get { return GUIWindowsCtrl.getInstance(); }
	}

	/// <summary>The labels and sprites the ranking rows look up.</summary>
	static string[] Row(string name)
	{
		// Every row gets every label any ranking view reads, so one prefab shape serves all views
		// whichever columns a window fills.
		List<string> specs = new List<string> { name + "/PosChange:UISprite", name + "/Flag:UISprite", name + "/Tlo:UISprite" };
		foreach (string label in "id idk idc sid tid uid kuid Pos Short Nazwa Nick Klub Pkt Win LVL Lvl Start Strona1 Strona2 Pkt1 Pkt2".Split(' '))
			specs.Add(name + "/" + label + ":UILabel");
		return specs.ToArray();
	}

	/// <summary>The left menu, sub-tabs, pages and grids of the league and cup windows.</summary>
	static string[] Standings(params string[] more)
	{
		// Shared parts of the league and cup windows: the left menu prefab, top menu, four page
		// buttons, both tab heads, the left scroll and the round label.
		List<string> specs = new List<string> { "GridMenu:UIGrid", "RowPrefabMainMenu:UIButton/Label:UILabel", "RowPrefabMainMenu/val:UILabel",
			"TopMenu", "NavigationPage/PageUpHome:UIButton", "NavigationPage/PageUp:UIButton", "NavigationPage/PageDown:UIButton",
			"NavigationPage/PageDownEnd:UIButton", "TabHeadElimination", "TabHeadTabela", "LeftMenuScrollView:UIScrollView",
			"ScrollLeftMenu:UIScrollBar", "Round:UILabel" };
		// Each view gets a GridX grid and a RowPrefabX row, which is what the windows' same-named
		// fields link to.
		foreach (string view in new[] { "Elimination", "Tabela", "Wyniki", "TheBest" }) {
			specs.Add("Grid" + view + ":UIGrid");
			specs.AddRange(Row("RowPrefab" + view));
		}
		specs.AddRange(more);
		return specs.ToArray();
	}

	/// <summary>
	/// Tournament lobby parts; btEnter carries wid, host and port labels beside the sign-up pair
	/// btAdd and Added, and the countdown label sits under TimeToNextRound.
	/// </summary>
	static readonly string[] Lobby = { "Grid:UIGrid", "ItemPrefab/Name:UILabel", "ItemPrefab/Date:UILabel", "ItemPrefab/Img:UISprite",
		"btAdd", "Added", "btEnter/wid:UILabel", "btEnter/host:UILabel", "btEnter/port:UILabel", "TimeToNextRound:DayTimeCounter/Label:UILabel" };

	/// <summary>A window under "Windows" (flat layout) with its children, linked as the inspector would link them.</summary>
	static T Win<T>(params string[] children) where T : WIN
	{
		T win = Scene.Window<T>(children);
		// Links after building, so the inspector fields find children that already exist.
		Link(win.transform);
		return win;
	}

	/// <summary>A window in the nested layout ("winX/winX"), which the pick list's call-back needs.</summary>
	static T Nested<T>(params string[] children) where T : WIN
	{
		string name = typeof(T).Name;
		// The outer object carries the type name, and the inner one repeats it with the window
		// component, giving the winX/winX shape.
		Transform outer = Scene.Add(Scene.Root("Windows"), name);
		Transform win = Scene.Add(outer, name + ":" + name);
		Scene.Add(win, children);
		// The outer object is hidden after the inner window is built, so the window only counts as
		// open through activeInHierarchy once it is shown.
		outer.gameObject.SetActive(false);
		Link(win);
		return win.GetComponent<T>();
	}

	/// <summary>Each script's empty inspector fields get the object of the field's name below it; sprites get an
	/// atlas holding the flags pl and de.</summary>
	static void Link(Transform root)
	{
		// Each call makes a new atlas holding only pl and de; it is given to every sprite,
		// inactive ones included, so flag names can resolve.
		UIAtlas atlas = new GameObject("Flags").AddComponent<UIAtlas>();
		atlas.spriteList.Add(new UISpriteData { name = "pl" });
		atlas.spriteList.Add(new UISpriteData { name = "de" });
		foreach (UISprite sprite in root.GetComponentsInChildren<UISprite>(true))
			sprite.atlas = atlas;
		Scene.Link(root);
	}

	/// <summary>Runs until the lobby got this Windows request, written as the server logs it.</summary>
	void Asked(string request)
	{
		// Matches each packet's logged text, for example "lobby Windows [TopNew, 2]"; on failure
		// the message lists every Windows request seen.
		Assert.True(Run(() => Server.Received.Exists(r => r.ToString() == "lobby Windows " + request)),
			"not asked " + request + "; asked: " + string.Join(" | ", Server.Received.FindAll(r => r.Pid == "Windows")));
	}

	/// <summary>Runs until the window is open.</summary>
	static void Opens(WIN win)
	{
		Assert.True(Run(() => win.gameObject.activeInHierarchy), win.name + " did not open");
	}

	static string Text(Transform t, string label)
	{
		return t.Find(label).GetComponent<UILabel>().text;
	}

	static bool Marked(Transform row)
	{
		// A row counts as marked when its Tlo background has alpha 0.5.
		return row.Find("Tlo").GetComponent<UISprite>().alpha == 0.5f;
	}

	/// <summary>The rows of a grid, as the grid lays them out, once there are this many.</summary>
	static List<Transform> Rows(Transform grid, int count)
	{
		UIGrid g = grid.GetComponent<UIGrid>();
		// Waits for exactly count rows, fails with the actual count, and returns them in the
		// grid's layout order.
		Assert.True(Run(() => g.GetChildList().Count == count), grid.name + " has " + g.GetChildList().Count + " rows");
		return g.GetChildList();
	}

	[Fact]
	public void TheClubLeagueShowsItsClubsWithTheOwnMarkedAndAsksForTheNextPage()
	{
		EnterLobby();
		winLigaKlubowa win = Win<winLigaKlubowa>(Standings());
		Windows.OnClickWinLigaKlubowa();
		Opens(win);

		List<Transform> menu = Rows(win.GridMenu, 4);
		Assert.Equal(new[] { "Elimination", "League 1", "League 2", "League 3" }, menu.ConvertAll(r => Text(r, "Label")));
		// The current tab, Elimination, is the disabled menu entry; the own club is the middle
		// row, with a down arrow.
		Assert.False(menu[0].GetComponent<UIButton>().enabled);
		List<Transform> rows = Rows(win.GridElimination, 3);
		Assert.Equal(new[] { "1.Rivals", "2.Ultras", "3.Old Town" }, rows.ConvertAll(r => Text(r, "Pos") + Text(r, "Nazwa")));
		Assert.Equal(new[] { false, true, false }, rows.ConvertAll(Marked));
		Assert.Equal("arrowRank_down", rows[1].Find("PosChange").GetComponent<UISprite>().spriteName);
		Assert.True(win.transform.Find("TabHeadElimination").gameObject.activeSelf);
		Assert.False(win.TopMenu.gameObject.activeSelf);
		// PageUp is off on the first page; PageDown asks for page 2 with an empty third field.
		Assert.False(win.NavigationPage.Find("PageUp").GetComponent<UIButton>().isEnabled);

		win.PageDown();
		Asked("[LigaKlubowa, Elimination, , 2]");
	}

	[Fact]
	public void TheCountryAndAllianceLeaguesMarkTheOwnCountryAndAlliance()
	{
		EnterLobby();
		winLigaKrajowa country = Win<winLigaKrajowa>(Standings("BT_GR1:UIButton", "BT_GR2:UIButton"));
		winLigaSojuszowa alliance = Win<winLigaSojuszowa>(Standings());
		Windows.OnClickWinLigaKrajowa();
		Windows.OnClickWinLigaSojuszowa();
		Opens(country);
		Opens(alliance);

		// The country window's current tab is the disabled second entry, and its BT_GR1 group
		// button is disabled too.
		Assert.Equal(new[] { true, false, true }, Rows(country.GridMenu, 3).ConvertAll(r => r.GetComponent<UIButton>().enabled));
		Assert.False(country.transform.Find("BT_GR1").GetComponent<UIButton>().enabled);
		Assert.True(country.TopMenu.gameObject.activeSelf);
		List<Transform> countries = Rows(country.GridTabela, 3);
		Assert.Equal("Poland", Text(countries[2], "Nazwa"));
		Assert.Equal(new[] { false, false, true }, countries.ConvertAll(Marked));
		// Only the blue channel is compared, showing the own country's row is tinted blue.
		Assert.Equal(Color.blue.b, countries[2].Find("Tlo").GetComponent<UISprite>().color.b);

		Assert.Equal(new[] { "Elimination", "League 1", "League 2" }, Rows(alliance.GridMenu, 3).ConvertAll(r => Text(r, "Label")));
		List<Transform> alliances = Rows(alliance.GridElimination, 3);
		Assert.Equal(new[] { false, true, false }, alliances.ConvertAll(Marked));
		// The pointer rests on a child of row 0, and the show request carries that row's alliance
		// id, 8.
		UICamera.hoveredObject = alliances[0].Find("Pos").gameObject;
		alliance.BT_ShowSojusz();
		Asked("[Sojusz, Show, 8]");
	}

	[Fact]
	public void TheTeamCupShowsTheGroupTableAndResultsWithTheOwnTeamMarked()
	{
		EnterLobby();
		winTeamCup win = Win<winTeamCup>(Standings());
		Windows.OnClickWinTeamCup();
		Opens(win);

		// The cup opens in round 2 on the table tab, with the top menu shown.
		Assert.Equal("Round 2", Text(win.transform, "Round"));
		Assert.True(win.transform.Find("TabHeadTabela").gameObject.activeSelf);
		Assert.False(win.transform.Find("TabHeadElimination").gameObject.activeSelf);
		Assert.True(win.TopMenu.gameObject.activeSelf);
		List<Transform> table = Rows(win.GridTabela, 3);
		Assert.Equal(new[] { "Rivals", "Ultras", "Old Town" }, table.ConvertAll(r => Text(r, "Nazwa")));
		Assert.Equal(new[] { false, true, false }, table.ConvertAll(Marked));
		// The third row's position is red; the first result is marked, and the unplayed one shows
		// -:-.
		Assert.Equal(Color.red, table[2].Find("Pos").GetComponent<UILabel>().color);
		List<Transform> results = Rows(win.GridWyniki, 2);
		Assert.Equal(new[] { "1:3", "-:-" }, results.ConvertAll(r => Text(r, "Pkt1") + ":" + Text(r, "Pkt2")));
		Assert.Equal(new[] { true, false }, results.ConvertAll(Marked));

		List<Transform> menu = Rows(win.GridMenu, 3);
		UICamera.hoveredObject = menu[0].gameObject;
		win.BT_MAIN_MENU();
		// Hovering menu entry 0 and pressing asks for Elimination with page 0.
		Asked("[TeamCup, Elimination, , 0]");
	}

	[Fact]
	public void TheGoldCupMarksTheOwnGoldTeamNotTheTeamOfTheSameId()
	{
		EnterLobby();
		winGoldCup win = Win<winGoldCup>(Standings());
		Windows.OnClickWinGoldCup();
		Opens(win);

		List<Transform> rows = Rows(win.GridElimination, 3);
		// tid 21 is the user's team and 31 the gold team; only 31 is marked, so the mark compares
		// against the gold team.
		Assert.Equal(new[] { "21", "31", "35" }, rows.ConvertAll(r => Text(r, "tid")));
		Assert.False(win.TopMenu.gameObject.activeSelf);
		Assert.Equal(new[] { false, true, false }, rows.ConvertAll(Marked));
		// The first two positions are green and the third red.
		Assert.Equal(new[] { Color.green, Color.green, Color.red }, rows.ConvertAll(r => r.Find("Pos").GetComponent<UILabel>().color));
	}

	[Fact]
	public void ThePlayOffButtonAsksTheServerAndTheBracketShowsItsTeams()
	{
		EnterLobby();
		winPlayOff win = Win<winPlayOff>("Container:UIWidget", "PrefabHead:PlayOffHead/Label:UILabel", "Prefab:PlayOffItem/TeamLabel:UILabel",
			"Prefab/PktLabel:UILabel", "FINALS/H_Final:PlayOffHead/Label:UILabel", "FINALS/Final_L:PlayOffItem/TeamLabel:UILabel",
			"FINALS/Final_L/PktLabel:UILabel");
		Windows.OnClickWinPlayOff();
		Asked("[PlayOff]");
		Opens(win);

		Transform bracket = win.Container.transform;
		// The count checked is 2 times (16+8+4) plus 2 times 3, that is 62 children built in the
		// bracket.
		Assert.Equal(2 * (16 + 8 + 4) + 2 * 3, bracket.childCount);
		PlayOffItem won = bracket.Find("L_0_1").GetComponent<PlayOffItem>();
		PlayOffItem lost = bracket.Find("L_0_2").GetComponent<PlayOffItem>();
		Assert.Equal("Ultras 3", won.Team + " " + won.PktLabel.text);
		Assert.Equal(1f, won.TeamLabel.alpha);
		// The winner's label stays at alpha 1, the loser's drops to 0.5, and a pair not yet played
		// has an empty score.
		Assert.Equal(0.5f, lost.TeamLabel.alpha);
		Assert.Equal("", bracket.Find("L_0_3").GetComponent<PlayOffItem>().PktLabel.text);
		Assert.Equal("Sat 18:00", bracket.Find("H_R_0").GetComponent<PlayOffHead>().Text);
		Assert.Equal("Sun 20:00", win.FINALS.Find("H_Final").GetComponent<PlayOffHead>().Text);
		Assert.Equal("Ultras", win.FINALS.Find("Final_L").GetComponent<PlayOffItem>().Team);

		UICamera.hoveredObject = lost.gameObject;
		win.BT_ShowTeam();
		// Hovering the losing entry and pressing asks to show team 22.
		Asked("[Team, Show, 22]");
	}

	[Fact]
	public void TheRankingShowsItsTabsGroupsAndRowsWithTheOwnMarkedAndSearchesANick()
	{
		EnterLobby();
		winTab win = Win<winTab>(Row("RowPrefab"));
		Scene.Add(win.transform, "Title:UILabel", "Menu/BT_Exp:UIButton", "Menu/BT_Elite:UIButton", "Search/Nick:UIInput", "Search/BT_Search",
			"Help:ToolTip", "PageUp:UIButton", "PageDown:UIButton", "TabHead/Pkt:UILabel", "TabHeadSojusz/Pkt:UILabel", "Grid:UIGrid",
			"BT1:UIButton/id:UILabel", "BT1/Label:UILabel", "BT2:UIButton/id:UILabel", "BT2/Label:UILabel", "BT3:UIButton/id:UILabel", "BT3/Label:UILabel");
		Scene.Add(win.transform, Row("RowPrefabSojusz"));
		Link(win.transform);
		// The list field is filled by hand from Menu's buttons in child order, BT_Exp then
		// BT_Elite.
		win.MenuButtons = new List<UIButton>(win.transform.Find("Menu").GetComponentsInChildren<UIButton>(true));
		Windows.OnClickWinTab();
		Opens(win);

		Assert.Equal("TabExp", win.Title.text);
		Assert.Equal(new[] { false, true }, win.MenuButtons.ConvertAll(b => b.enabled));
		Assert.Equal(new[] { "1", "2" }, new[] { Text(win.transform, "BT1/id"), Text(win.transform, "BT2/id") });
		Assert.False(win.transform.Find("BT1").GetComponent<UIButton>().enabled);
		// Only two group ids arrive, so BT1 and BT2 are labelled 1 and 2 and BT3 is hidden; BT1,
		// the current group, is disabled.
		Assert.False(win.transform.Find("BT3").gameObject.activeSelf);
		Assert.True(win.transform.Find("PageUp").GetComponent<UIButton>().isEnabled);
		Assert.Equal("TabExpPkt", Text(win.transform, "TabHead/Pkt"));
		List<Transform> rows = Rows(win.Grid, 3);
		Assert.Equal(new[] { "rival4", "tester5", "third" }, rows.ConvertAll(r => Text(r, "Nick") + Text(r, "Win")));
		Assert.Equal(new[] { false, true, false }, rows.ConvertAll(Marked));

		win.transform.Find("Search/Nick").GetComponent<UIInput>().value = "riv";
		UICamera.hoveredObject = win.transform.Find("Search/BT_Search").gameObject;
		win.BT_Search();
		// The search sends the tab, the group, page 1 and the typed text.
		Asked("[Tab, Exp, 1, 1, riv]");
	}

	[Fact]
	public void TheServerOpensTheNewcomersTopWithTheOwnRowMarked()
	{
		EnterLobby();
		winTopNew win = Win<winTopNew>(Row("RowPrefab"));
		Scene.Add(win.transform, "Grid:UIGrid", "Navigation/PageUp:UIButton", "Navigation/PageDown:UIButton");
		Link(win.transform);
		// A server Event OpenWin TopNew alone triggers the TopNew request and opens the window.
		Server.Push("lobby", "Event", new ArrayList { "OpenWin", "TopNew" });
		Asked("[TopNew]");
		Opens(win);

		List<Transform> rows = Rows(win.Grid, 3);
		Assert.Equal(new[] { "1.rival14", "2.tester12", "3.third9" }, rows.ConvertAll(r => Text(r, "Pos") + Text(r, "Nick") + Text(r, "Lvl")));
		Assert.Equal(new[] { false, true, false }, rows.ConvertAll(Marked));
		Assert.False(win.Navigation.Find("PageUp").GetComponent<UIButton>().isEnabled);
		win.PageDown();
		// PageUp is off on page 1, and PageDown asks for page 2.
		Asked("[TopNew, 2]");
	}

	[Fact]
	public void TheTournamentLobbySignsUpAndEntersTheRoundsWorld()
	{
		EnterLobby();
		winDMTournament win = Win<winDMTournament>(Lobby);
		Windows.OnClickWinDMTournamentOpen();
		Asked("[DMTournament, Open]");
		Opens(win);

		List<Transform> rows = Rows(win.Grid, 3);
		Assert.Equal(new[] { "Arena cup", "Docks cup", "Stadium cup" }, rows.ConvertAll(r => Text(r, "Name")));
		Assert.Equal("Map_arena", rows[0].Find("Img").GetComponent<UISprite>().spriteName);
		// The next round countdown shows 01:00:00; the enter button is shown and Added hidden
		// until sign-up.
		Assert.Equal("01:00:00", Text(win.transform, "TimeToNextRound/Label"));
		Transform enter = win.transform.Find("btEnter");
		Assert.True(enter.gameObject.activeSelf);
		Assert.False(win.transform.Find("Added").gameObject.activeSelf);

		win.BT_ADD();
		Asked("[DMTournament, Add]");
		// After Add, Added shows and btAdd hides.
		Assert.True(Run(() => win.transform.Find("Added").gameObject.activeSelf));
		Assert.False(win.transform.Find("btAdd").gameObject.activeSelf);

		UICamera.hoveredObject = enter.gameObject;
		win.BT_WorldEnter();
		Assert.False(win.gameObject.activeSelf);
		Received login = Sent("world", "Login");
		// Entering closes the window and logs into the world named last in the Login values, w5.
		Assert.Equal("w5", login.Values[login.Values.Count - 1]);
	}

	[Fact]
	public void TheTeamTournamentLobbyEntersTheWorldAsSoonAsTheServerNamesIt()
	{
		EnterLobby();
		Win<winTDMTournament>(Lobby);
		Windows.OnClickWinTDMTournamentOpen();
		// No click is needed; opening the team lobby leads straight to a world Login for w6.
		Received login = Sent("world", "Login");
		Assert.NotNull(login);
		Assert.Equal("w6", login.Values[login.Values.Count - 1]);
	}

	[Fact]
	public void QuickInfoButtonsOpenTheirWindowsAndTheSideFightEntersItsWorld()
	{
		EnterLobby();
		winQuickInfoDMTournament dm = Win<winQuickInfoDMTournament>();
		winQuickInfoSideFight side = Win<winQuickInfoSideFight>("Msg:UILabel", "Msg2:UILabel", "BT_WorldEnter/wid:UILabel",
			"BT_WorldEnter/host:UILabel", "BT_WorldEnter/port:UILabel");
		Transform grid = Scene.Get<UIGrid>("GUI/BottomGUI/QuickInfoGridContainer/QuickInfoGrid").transform;
		// The lobby's quick info (lobby.json) is the deathmatch tournament's.
		UICamera.hoveredObject = grid.GetChild(0).gameObject;
		GUIGameController.getInstance().BT_QUICK_INFO();
		Assert.True(dm.gameObject.activeSelf);

		// The push adds a second quick info button, for the side fight, carrying a message, the
		// world's id, host and port, and the two sides.
		Server.Push("lobby", "QuickInfo", new ArrayList { "SideFight", "QuickInfoSideFight",
			new ArrayList { "Side fight at 20:00", new ArrayList { "w7", StandInServer.Host, Server.WorldPort }, "Ultras", "Rivals" } });
		QuickInfoButton button = null;
		// Polls for that button by its WinName, since it appears only after the push is handled.
		Assert.True(Run(() => (button = System.Array.Find(grid.GetComponentsInChildren<QuickInfoButton>(), b => b.WinName == "QuickInfoSideFight")) != null));
		UICamera.hoveredObject = button.gameObject;
		GUIGameController.getInstance().BT_QUICK_INFO();
		Assert.True(side.gameObject.activeSelf);
		// Msg2 joins the two sides with "vs".
		Assert.Equal("Side fight at 20:00|Ultras vs Rivals", Text(side.transform, "Msg") + "|" + Text(side.transform, "Msg2"));

		UICamera.hoveredObject = side.transform.Find("BT_WorldEnter").gameObject;
		side.BT_WorldEnter();
		Received login = Sent("world", "Login");
		Assert.Equal("w7", login.Values[login.Values.Count - 1]);
	}

	[Fact]
	public void TheOneOnOneWindowsListTheSignedUpAndSendTheChallengedNick()
	{
		EnterLobby();
		winT1v1Info info = Win<winT1v1Info>("uilMsg:UILabel");
		winF1v1 challenge = Win<winF1v1>("Nick:UIInput/Label:UILabel");
		winQuickNews news = Win<winQuickNews>("uilMsg:UILabel");
		Windows.OnClickWinT1v1Add();
		Asked("[T1v1, Add]");
		Opens(info);
		// The signed-up list shows one "uid - nick" line per player.
		Assert.Equal("101 - tester\n102 - rival\n103 - third", info.uilMsg.text);

		Windows.OnClickWinF1v1Open();
		Assert.True(challenge.gameObject.activeSelf);
		challenge.transform.Find("Nick/Label").GetComponent<UILabel>().text = "rival";
		challenge.SendAddNick();
		// SendAddNick reads the Nick label, closes the challenge window and sends the nick; the
		// reply opens the quick news.
		Assert.False(challenge.gameObject.activeSelf);
		Asked("[F1v1, Add, rival]");
		Opens(news);
		Assert.Equal("Challenge sent", news.uilMsg.text);
	}

	/// <summary>
	/// Each fight row has an enter button with Enabled and Disabled halves, world host, port and id
	/// labels, and details; the four add buttons cover club, alliance, country and friends.
	/// </summary>
	static readonly string[] FightRows = { "RowPrefab/BT_EnterWorld:UIButton/Enabled", "RowPrefab/BT_EnterWorld/Disabled", "RowPrefab/HOST:UILabel",
		"RowPrefab/PORT:UILabel", "RowPrefab/wid:UILabel", "RowPrefab/Nazwa:UILabel", "RowPrefab/Mapa:UILabel", "RowPrefab/Data:UILabel",
		"RowPrefab/OnLine:UILabel", "RowPrefab/Lvl:UILabel", "Grid:UIGrid", "Scroll:UIScrollView", "AddButtons:UIGrid/BT_AddKlub",
		"AddButtons/BT_AddSoj", "AddButtons/BT_AddKraj", "AddButtons/BT_AddFriends" };

	static readonly string[] AddFightParts = { "SelectDate:UIPopupList", "SelectMap:UIPopupList", "Players:UIInput", "Grid:UIGrid",
		"AddRowPrefab/Name1:UILabel", "AddRowPrefab/Name2:UILabel", "AddRowPrefab/Add1", "AddRowPrefab/Add2", "BT_Submit", "Side1:UIInput", "Side2:UIInput" };

	static winFriendlyFights FriendlyFights()
	{
		winFriendlyFights win = Win<winFriendlyFights>(FightRows);
		// Both button halves and all four add buttons start hidden, so the checks that follow show
		// the window itself turns them on.
		win.RowPrefab.Find("BT_EnterWorld/Enabled").gameObject.SetActive(false);
		win.RowPrefab.Find("BT_EnterWorld/Disabled").gameObject.SetActive(false);
		foreach (Transform add in win.AddButtons)
			add.gameObject.SetActive(false);
		Windows.OnClickWinFriendlyFights();
		Opens(win);
		return win;
	}

	[Fact]
	public void FriendlyFightsListTheFightsWhoMayJoinAndEnterAFightsWorld()
	{
		EnterLobby();
		winFriendlyFights win = FriendlyFights();

		List<Transform> rows = Rows(win.Grid, 3);
		Assert.Equal(new[] { "ff1", "ff2", "ff3" }, rows.ConvertAll(r => Text(r, "wid")));
		// The Data label breaks the date and time onto two lines.
		Assert.Equal("3/10 1-99 2024-06-01\n18:00", Text(rows[0], "OnLine") + " " + Text(rows[0], "Lvl") + " " + Text(rows[0], "Data"));
		Assert.True(rows[0].Find("BT_EnterWorld/Enabled").gameObject.activeSelf);
		Assert.False(rows[1].Find("BT_EnterWorld").GetComponent<UIButton>().enabled);
		Assert.True(rows[1].Find("BT_EnterWorld/Disabled").gameObject.activeSelf);
		// Row 0 can enter, row 1's button is disabled with its Disabled half shown, and row 2 has
		// no button at all.
		Assert.False(rows[2].Find("BT_EnterWorld").gameObject.activeSelf);
		Assert.Equal(new[] { true, true, true, true }, new List<string> { "Klub", "Soj", "Kraj", "Friends" }.ConvertAll(
			x => win.AddButtons.Find("BT_Add" + x).gameObject.activeSelf));

		UICamera.hoveredObject = rows[0].Find("BT_EnterWorld").gameObject;
		win.BT_WorldEnter();
		Received login = Sent("world", "Login");
		Assert.Equal("ff1", login.Values[login.Values.Count - 1]);
	}

	[Fact]
	public void AFightIsProposedWithASidePickedFromTheServersList()
	{
		EnterLobby();
		winFriendlyFights fights = FriendlyFights();
		// The country form must be nested, because the pick list answers the window it names.
		winFriendlyFightsAddKraj add = Nested<winFriendlyFightsAddKraj>(AddFightParts);
		winPopUpSelect pick = Win<winPopUpSelect>("Scroll:UIScrollView", "Grid:UIGrid", "PrefabRow/name:UILabel", "PrefabRow/id:UILabel", "Filtr:UIInput");
		UICamera.hoveredObject = fights.AddButtons.Find("BT_AddKraj").gameObject;
		fights.BT_ADD();
		Asked("[FriendlyFightsAddKraj]");
		Opens(add);

		// The form opens with the server's date, map, 4 players and the own country in Side1.
		Assert.Equal("2024-06-09 18:00|docks (EU, 6)|4|Poland", add.SelectDate.value + "|" + add.SelectMap.value + "|" + add.Players.value + "|"
			+ add.transform.Find("Side1").GetComponent<UIInput>().value);
		Transform side = Rows(add.Grid.transform, 1)[0];
		Assert.Equal("Poland", Text(side, "Name1"));
		// Side 1 is already the own country, so its Add1 is hidden; only Add2 opens the pick list.
		Assert.False(side.Find("Add1").gameObject.activeSelf);

		UICamera.hoveredObject = side.Find("Add2").gameObject;
		add.BT_ADD();
		// The request names the list, Kraj, and the window to answer.
		Asked("[PopUpSelect, Kraj, winFriendlyFightsAddKraj]");
		Opens(pick);
		List<Transform> choices = Rows(pick.Grid.transform, 3);
		Assert.Equal(new[] { "Germany", "Spain", "Italy" }, choices.ConvertAll(c => Text(c, "name")));

		UICamera.hoveredObject = choices[0].gameObject;
		pick.BT_CLICK();
		Assert.False(pick.gameObject.activeSelf);
		// Picking Germany closes the list and submits the fight; the map goes as m2, not its shown
		// name, and the id pairs carry country 3 and Germany's 4.
		Asked("[FriendlyFightsAddKraj, [2024-06-09 18:00, m2, 4, Poland, Germany, False], [[3, 4], [0, 0]]]");

		// A list searched locally with a minimum length keeps its rows while nothing is typed.
		Server.Push("lobby", "Windows", new ArrayList { "PopUpSelect", true, new ArrayList { "winFriendlyFightsAddKraj", "Local", 3, "" },
			new ArrayList { new ArrayList { 4, "Germany" }, new ArrayList { 5, "Spain" } } });
		Opens(pick);
		Rows(pick.Grid.transform, 2);
	}

	[Fact]
	public void AnAllianceFightGetsTheNewMapsPlayerCountWhenTheFieldWasCleared()
	{
		EnterLobby();
		winFriendlyFights fights = FriendlyFights();
		winFriendlyFightsAddSoj add = Win<winFriendlyFightsAddSoj>(AddFightParts);
		// MapChange is wired by hand, because Link fills fields but not change events.
		EventDelegate.Add(add.SelectMap.onChange, add.MapChange);
		UICamera.hoveredObject = fights.AddButtons.Find("BT_AddSoj").gameObject;
		fights.BT_ADD();
		Opens(add);

		add.Players.value = "";
		add.SelectMap.value = "docks (EU, 6)";
		// The players field was cleared, so picking the docks map fills in its 6.
		Assert.Equal("6", add.Players.value);
		add.BT_Submit();
		// The submit carries 6 players, the own alliance in side 1, an empty side 2, True, and the
		// pair [7, 0].
		Asked("[FriendlyFightsAddSoj, [2024-06-08 18:00, m2, 6, Night Wolves, , True], [[7, 0]]]");
	}

	[Fact]
	public void TheMapFitsTheWorldsSizeAndPutsThePlayerOnIt()
	{
		EnterLobby();
		winMap win = Win<winMap>("MAP:UIPanel/YouAreHere:UISprite");
		Windows.OnClickWinMap();
		Asked("[Map]");
		Opens(win);

		Vector4 clip = win.transform.Find("MAP").GetComponent<UIPanel>().baseClipRegion;
		// The map panel's clip region is 430 by 350.
		Assert.Equal(new[] { 430f, 350f }, new[] { clip.z, clip.w });
		UISprite here = win.transform.Find("MAP/YouAreHere").GetComponent<UISprite>();
		// The YouAreHere sprite's left, right, top and bottom anchors take these offsets to place
		// the player.
		Assert.Equal(new[] { 138, 163, -110, -150 }, new[] { here.leftAnchor.absolute, here.rightAnchor.absolute, here.topAnchor.absolute, here.bottomAnchor.absolute });
	}
}
