using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Quests, challenges, trophy road.</summary>
public class QuestTests : GameTest
{
	/// <summary>
	/// Passes this test's server to AvatarTests.Packet; the tests compare the result with the full
	/// "role Pid [args]" text they expect.
	/// </summary>
	string Packet(string start)
	{
		return AvatarTests.Packet(Server, start);
	}

	/// <summary>The server's event that opens a window: the client then asks for it.</summary>
	void OpenWin(string name)
	{
		// The event only makes the client ask for the window, so its content comes in a later
		// reply, and callers run frames until the window is active.
		Server.Push("lobby", "Event", new ArrayList { "OpenWin", name });
	}

	/// <summary>
	/// Throws if the path is missing, because Find then returns null.
	/// </summary>
	static string Text(Transform t, string path)
	{
		return t.Find(path).GetComponent<UILabel>().text;
	}

	static string Sprite(Transform t, string path)
	{
		return t.Find(path).GetComponent<UISprite>().spriteName;
	}

	[Fact]
	public void TheTrophyRoadShowsItsBoxesAndOpeningOneShowsItsRewards()
	{
		EnterLobby();
		// Scene.Window only creates the objects and components; the lines below set the window's
		// fields as the inspector would.
		winTrophyRoad road = Scene.Window<winTrophyRoad>("Progress:UISprite", "Scroll:UIScrollView/Grid:UIGrid", "Box:TrophyRoadItem,UIButton/Bg:UISprite",
			"Box/Img:UISprite", "Box/Check", "Box/Trophy:UILabel", "Current:UILabel", "Title:UILabel", "Help:ToolTip");
		road.Progress = road.transform.Find("Progress").GetComponent<UISprite>();
		road.ScrollView = road.transform.Find("Scroll").GetComponent<UIScrollView>();
		road.Grid = road.transform.Find("Scroll/Grid").GetComponent<UIGrid>();
		road.Current = road.transform.Find("Current").GetComponent<UILabel>();
		road.Title = road.transform.Find("Title").GetComponent<UILabel>();
		road.HelpToolTip = road.transform.Find("Help").GetComponent<ToolTip>();
		// The box under the window serves as the item prefab; the tests expect the grid's copies
		// to be named bt_open_1 to bt_open_4.
		TrophyRoadItem box = road.ItemPrefab = road.transform.Find("Box").GetComponent<TrophyRoadItem>();
		box.BackGround = box.transform.Find("Bg").GetComponent<UISprite>();
		box.MainSprite = box.transform.Find("Img").GetComponent<UISprite>();
		box.Check = box.transform.Find("Check");
		box.Trophy = box.transform.Find("Trophy").GetComponent<UILabel>();
		winTrophyRoadOpen opened = Scene.Window<winTrophyRoadOpen>("Background:UISprite", "Slots:TrophySlots/Grid:UIGrid/Slot:TrophySlot/Img:UISprite",
			"Slots/Grid/Slot/Count:UILabel");
		// The clip is set so that the test can check later that opening a box plays a sound.
		opened.gameObject.AddComponent<AudioSource>().clip = AssetsCtrl.get<AudioClip>("sounds", "click");
		opened.Background = opened.transform.Find("Background").GetComponent<UISprite>();
		TrophySlots slots = opened.Slots = opened.transform.Find("Slots").GetComponent<TrophySlots>();
		slots.Grid = slots.transform.Find("Grid").GetComponent<UIGrid>();
		TrophySlot slot = slots.SlotPrefab = slots.Grid.transform.Find("Slot").GetComponent<TrophySlot>();
		slot.Img = slot.transform.Find("Img").GetComponent<UISprite>();
		slot.Count = slot.transform.Find("Count").GetComponent<UILabel>();

		OpenWin("TrophyRoad");
		Assert.True(Run(() => road.gameObject.activeSelf), "the trophy road did not open");
		TrophyRoadItem[] boxes = road.Grid.GetComponentsInChildren<TrophyRoadItem>();
		Assert.Equal(new[] { "bt_open_1", "bt_open_2", "bt_open_3", "bt_open_4" }, boxes.Select(b => b.name));
		Assert.Equal(new[] { "bg BoxWood", "bgToOpen BoxSilver", "bg BoxGold", "bg BoxDiamond" }, boxes.Select(b => b.BackGround.spriteName + " " + b.MainSprite.spriteName));
		Assert.Equal(new[] { true, false, false, false }, boxes.Select(b => b.Check.gameObject.activeSelf));
		// Only the box that can be opened takes a press.
		Assert.Equal(new[] { false, true, false, false }, boxes.Select(b => b.GetComponent<UIButton>().enabled));
		Assert.Equal("500{Trophy}", boxes[2].Trophy.text);
		Assert.Equal(300, road.Progress.width);
		Assert.Equal("150 / 1,000{Trophy}", road.Current.text);
		Assert.Equal("Season road", road.Title.text);

		// BT_OPEN is called directly, so the pressed box is given through hoveredObject, as a real
		// click would give it.
		UICamera.hoveredObject = boxes[1].gameObject;
		road.BT_OPEN();
		// The request names the season and the box number, which is 2 for bt_open_2.
		Assert.Equal("lobby Windows [TrophyRoad, Season, 2]", Packet("lobby Windows [TrophyRoad, "));
		Assert.True(Run(() => opened.gameObject.activeSelf), "the opened box was not shown");
		Assert.Equal("bgBoxSilver", opened.Background.spriteName);
		Assert.True(opened.GetComponent<AudioSource>().isPlaying);
		// Two frames run unconditionally so that the reward slots get filled before they are read.
		Run(() => false, 2);
		Assert.Equal(new[] { "Kasa 5,000", "Tokeny 50", "Steroid 2" }, slots.Grid.GetComponentsInChildren<TrophySlot>().Select(s => s.Img.spriteName + " " + s.Count.text));
		// Once opened, the second box's background changes from bgToOpen to bg.
		Assert.Equal("bg BoxSilver", Sprite(road.Grid.transform.Find("bt_open_2"), "Bg") + " " + Sprite(road.Grid.transform.Find("bt_open_2"), "Img"));
	}

	[Fact]
	public void TheDailyQuestShowsTheRewardsReachedAndACategoryPressAsksForIt()
	{
		EnterLobby();
		winDailyQuest quest = Scene.Window<winDailyQuest>("BIG:UISprite", "Desc:UILabel", "Progress:UISlider/val:UILabel", "btKill");
		// There are five reward marks, Podzialka1 to Podzialka5; Podzialka3 holds the third
		// threshold and its money.
		for (int i = 1; i <= 5; i++)
			Scene.Add(quest.transform, "Podzialka" + i + "/val:UILabel", "Podzialka" + i + "/kasa:UILabel");
		UISlider progress = quest.transform.Find("Progress").GetComponent<UISlider>();

		GUIWindowsCtrl.Instance.OnClickWinDailyQuest();
		Assert.True(Run(() => quest.gameObject.activeSelf), "the daily quest window did not open");
		Assert.Equal("DQ_Win", Sprite(quest.transform, "BIG"));
		Assert.Equal("200 5,000 {Kasa}", Text(quest.transform, "Podzialka3/val") + " " + Text(quest.transform, "Podzialka3/kasa"));
		Assert.Equal("150", Text(quest.transform, "Progress/val"));
		// Two of five rewards reached (2/8 of the bar), and half the way to the third.
		Assert.Equal(0.3125f, progress.value);

		UICamera.hoveredObject = quest.transform.Find("btKill").gameObject;
		quest.BT_KAT();
		// The request names the pressed category, and the reply switches the big sprite from
		// DQ_Win to DQ_Kill.
		Assert.Equal("lobby Windows [DailyQuest, Kill]", Packet("lobby Windows [DailyQuest, Kill"));
		Assert.True(Run(() => Sprite(quest.transform, "BIG") == "DQ_Kill"), "the category was not shown");
		Assert.Equal(0.34375f, progress.value);

		// A score past all four rewards: the bar stops at the fourth.
		Server.Push("lobby", "Windows", new ArrayList { "DailyQuest", true, new ArrayList { "Kill", "" }, 90,
			new ArrayList { new ArrayList { 10, 500 }, new ArrayList { 20, 1000 }, new ArrayList { 40, 3000 }, new ArrayList { 80, 8000 } } });
		Assert.True(Run(() => Text(quest.transform, "Progress/val") == "90"));
		Assert.Equal(0.5f, progress.value);
	}

	[Fact]
	public void TheAllianceDailyQuestShowsNoRewardsOrAllOfThemReached()
	{
		EnterLobby();
		winDailyQuestAlly quest = Scene.Window<winDailyQuestAlly>("BIG:UISprite", "Desc:UILabel", "Progress:UISlider/val:UILabel");
		for (int i = 1; i <= 3; i++)
			Scene.Add(quest.transform, "Podzialka" + i + "/val:UILabel", "Podzialka" + i + "/kasa:UILabel");
		UISlider progress = quest.transform.Find("Progress").GetComponent<UISlider>();

		// No rewards and a score of 0 leave the bar empty.
		Server.Push("lobby", "Windows", new ArrayList { "DailyQuestAlly", true, new ArrayList { "Win", "" }, 0, new ArrayList() });
		Assert.True(Run(() => quest.gameObject.activeSelf && Text(quest.transform, "Progress/val") == "0"), "the window without rewards did not open");
		Assert.Equal(0f, progress.value);

		Server.Push("lobby", "Windows", new ArrayList { "DailyQuestAlly", true, new ArrayList { "Kill", "" }, 500,
			new ArrayList { new ArrayList { 100, 5000 }, new ArrayList { 200, 10000 }, new ArrayList { 400, 30000 } } });
		// Three rewards at 100, 200 and 400 with a score of 500 fill 3/8 = 0.375 of the bar, one
		// eighth per reward, as in the daily quest.
		Assert.True(Run(() => Text(quest.transform, "Progress/val") == "500"));
		Assert.Equal(0.375f, progress.value);
	}

	[Fact]
	public void TheChallengeOpensOnTheServersEventAndAcceptingItHidesTheButton()
	{
		EnterLobby();
		winDailyChallenge challenge = Scene.Window<winDailyChallenge>("Zadanie:UILabel", "Nagroda:UILabel", "Wykonano:UILabel", "Opis:UILabel",
			"Img:UISprite", "btAccept");
		// The button is kept to check its visibility after the server answers the accept.
		Transform accept = challenge.transform.Find("btAccept");

		OpenWin("DailyChallenge");
		Assert.True(Run(() => challenge.gameObject.activeSelf), "the challenge did not open");
		// The [RRGGBB]…[-] pairs are NGUI color markup that the window writes around the numbers.
		Assert.Equal("Challenge:  [4682B4]10 / 30[-]", Text(challenge.transform, "Zadanie"));
		Assert.Equal("Reward: [CC3C3C]25,000[-] {Kasa}", Text(challenge.transform, "Nagroda"));
		Assert.Equal("Knock out [50B069]4[-] policemen with a kick {Atak2}", Text(challenge.transform, "Opis"));
		Assert.Equal("DC_Police", Sprite(challenge.transform, "Img"));
		Assert.True(accept.gameObject.activeSelf);

		UICamera.hoveredObject = accept.gameObject;
		challenge.BT();
		Assert.Equal("lobby Windows [DailyChallenge, Accept]", Packet("lobby Windows [DailyChallenge, Accept"));
		Assert.True(Run(() => !accept.gameObject.activeSelf), "the accepted challenge still offers the button");
	}

	[Fact]
	public void MasterQuestsAndMissionsShowHowFarEachHasCome()
	{
		EnterLobby();
		winMasterQuest master = Scene.Window<winMasterQuest>("Scroll:UIScrollView/Grid:UIGrid", "Row/Img:UISprite", "Row/Nazwa:UILabel", "Row/Opis:UILabel",
			"Row/Kasa:UILabel", "Row/Lvl:UILabel", "Row/Progress:UIProgressBar/txt:UILabel");
		master.Scroll = master.transform.Find("Scroll");
		master.Grid = master.Scroll.Find("Grid");
		master.ItemPrefab = master.transform.Find("Row");
		// No children are given here, because each of the two team panels, ZADANIA1 and ZADANIA2,
		// is built below with its flag, bar, three badges and three counts.
		winZadania missions = Scene.Window<winZadania>();
		for (int m = 1; m <= 2; m++) {
			Scene.Add(missions.transform, "ZADANIA" + m + "/Flag:UISprite", "ZADANIA" + m + "/Progress:UIProgressBar");
			for (int b = 1; b <= 3; b++)
				Scene.Add(missions.transform, "ZADANIA" + m + "/Zad" + b + ":UISprite,ToolTip", "ZADANIA" + m + "/ZadC" + b + ":UILabel");
		}

		GUIWindowsCtrl.Instance.OnClickWinMasterQuest();
		Assert.True(Run(() => master.gameObject.activeSelf), "the master quests did not open");
		// The rows are the grid's children in their order, one for each master quest the server
		// sent.
		Transform[] rows = master.Grid.Cast<Transform>().ToArray();
		Assert.Equal(new[] { "MQ_Kills", "MQ_Wins", "MQ_Cups" }, rows.Select(r => Sprite(r, "Img")));
		Assert.Equal(new[] { "5,000 {Kasa} 40/100", "1,000 {Kasa} 2/10", "MAX 5/0" }, rows.Select(r => Text(r, "Kasa") + " " + Text(r, "Progress/txt")));
		Assert.Equal(0.4f, rows[0].Find("Progress").GetComponent<UIProgressBar>().value);
		// The third row shows MAX with a target of 0, and its progress bar is hidden.
		Assert.False(rows[2].Find("Progress").gameObject.activeSelf);

		OpenWin("Zadania");
		Assert.True(Run(() => missions.gameObject.activeSelf), "the missions did not open");
		Transform red = missions.transform.Find("ZADANIA1"), blue = missions.transform.Find("ZADANIA2");
		Assert.Equal("flagRed", Sprite(red, "Flag"));
		Assert.Equal(40f / 355f, red.Find("Progress").GetComponent<UIProgressBar>().value);
		// Badges up to the one being worked on are lit; only that one counts.
		Assert.Equal(new[] { "Star", "Star", "Star_OFF" }, new[] { 1, 2, 3 }.Select(b => Sprite(red, "Zad" + b)));
		Assert.Equal(new[] { "", "30 / 40", "" }, new[] { 1, 2, 3 }.Select(b => Text(red, "ZadC" + b)));
		// On the second panel the first badge is the one being worked on, at 5 of 10, and the next
		// one is still off.
		Assert.Equal("Cup 5 / 10 Cup_OFF", Sprite(blue, "Zad1") + " " + Text(blue, "ZadC1") + " " + Sprite(blue, "Zad2"));
		// The tooltip keeps the raw {key} text, just as the labels above keep their {Kasa} and
		// {Trophy} tokens.
		Assert.Equal("{lng_Zadanie_Star}", red.Find("Zad1").GetComponent<ToolTip>().TEXT);
	}
}
