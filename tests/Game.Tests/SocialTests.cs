using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Profile, friends, mailbox, alliance, team, gold team.</summary>
public class SocialTests : GameTest
{
	/// <summary>
	/// Row spec shared by the team and gold team windows: bare names are labels, and a trailing ':'
	/// marks a child with no component.
	/// </summary>
	const string TeamRow = "uid Pos Nick Klub Pkt status Status:UISprite OnLine:UISprite BT_Msg: BT_Edit: BT_Del: BT_Add:";

	static GUIWindowsCtrl WC
	{
		get { return GUIWindowsCtrl.getInstance(); }
	}

	[Fact]
	public void ShowMeOpensTheProfileWithItsQuestsAndItsAllianceButtonOpensTheAlliance()
	{
		EnterLobby();
		winUser user = UserWindow();
		winSojuszShow alliance = AllianceWindow();
		// ShowMe asks for the User window with 0 as its value.
		Press<winUser>(WC.OnClickShowMe, "User", 0);

		Assert.Equal("tester", user.uiNick.text);
		Assert.Equal("12 LVL", user.uiExp.text);
		Assert.Equal("Red Lions", user.uiKlub.text);
		Assert.Equal("[ff0000]|NW|[-] Night Wolves", user.uiSojusz.text);
		Assert.Equal("SojuszStatus2", user.uiSojuszStatus.spriteName);
		Assert.Equal(3, user.MasterQuestGrid.transform.childCount);
		uiMasterQuestItemPrefab kills = user.MasterQuestGrid.transform.GetChild(0).GetComponent<uiMasterQuestItemPrefab>();
		Assert.Equal("MQ_Kills", kills.Img.spriteName);
		Assert.Equal("4", kills.Count.text);
		// The avatar arrives by download, so the test waits for its texture.
		Assert.True(Run(() => user.AV.Tex.mainTexture != null), "the avatar did not come");

		// The alliance button asks for alliance 7, the same id the login answer set as Me.SojID.
		Press<winSojuszShow>(user.BT_ShowSojusz, "Sojusz", "Show", 7);
		Assert.Equal("[a9a9a9][ NW ][-] Night Wolves", Text(alliance.transform, "Nazwa"));
	}

	[Fact]
	public void TheProfileWindowsSendNothingForAnAllianceOrAClubChangeThereIsNot()
	{
		EnterLobby();
		winUser user = UserWindow();
		// Another player's profile with an empty alliance list; the empty lists come from L().
		Server.Push("lobby", "Windows", L("User", true, L(L(102, "rival", 1, 8, "2022-01-01"), L(13, "Blue Sharks"), L(), L())));
		Assert.True(Run(() => user.gameObject.activeSelf));
		Assert.False(user.uiSojuszStatus.gameObject.activeSelf);
		// With no alliance shown, the alliance button must send nothing.
		NothingSent(user.BT_ShowSojusz);

		winProfil profil = Window<winProfil>("Msg NewNick:UIInput KosztZmianaNick NewPass1:UIInput NewPass2:UIInput KosztZmianaClub KlubName SearchClubButton: SaveClubButton:");
		Server.Push("lobby", "Windows", L("Profil", true, L(""), L(500), L(), L(false, "Red Lions", 1000, 12, "Red Lions")));
		Assert.True(Run(() => profil.gameObject.activeSelf));
		Assert.False(profil.SearchClubButton.gameObject.activeSelf);
		// Picking the club already held leaves the save button hidden, and pressing save anyway
		// sends nothing.
		profil.PopUpBtClick(L(13, "Blue Sharks"));
		Assert.False(profil.SaveClubButton.gameObject.activeSelf);
		NothingSent(profil.BT_SaveChangeClub);
	}

	[Fact]
	public void TheFriendsListShowsItsRowsAndADeleteConfirmedInItsDialogRefreshesIt()
	{
		EnterLobby();
		winFriends friends = Window<winFriends>("Grid:UIGrid Scroll:UIScrollView "
			+ Row("RowPrefab", "uid Pos Nick Klub Status OnLine:UISprite BT_Msg: BT_Del: BT_Add: BT_Zaproszenie:"));
		winFriendsDelUser del = Window<winFriendsDelUser>("Nick");
		Press<winFriends>(WC.OnClickWinFriendsShow, "Friends", "Show");

		Transform grid = friends.Grid;
		// Five rows, each showing different buttons by relation: online state, a pending
		// invitation with no delete, and a non-friend with add and no message.
		Assert.Equal(5, grid.childCount);
		Assert.Equal("Blue Sharks", Text(grid.GetChild(0), "Klub"));
		Assert.Equal("OnLine_on", grid.GetChild(0).Find("OnLine").GetComponent<UISprite>().spriteName);
		Assert.Equal("OnLine_off", grid.GetChild(1).Find("OnLine").GetComponent<UISprite>().spriteName);
		Assert.True(grid.GetChild(2).Find("BT_Zaproszenie").gameObject.activeSelf);
		Assert.False(grid.GetChild(2).Find("BT_Del").gameObject.activeSelf);
		Assert.True(grid.GetChild(3).Find("BT_Add").gameObject.activeSelf);
		Assert.False(grid.GetChild(3).Find("BT_Msg").gameObject.activeSelf);

		UICamera.hoveredObject = grid.GetChild(1).Find("BT_Del").gameObject;
		// The delete button opens the confirm dialog with the hovered row's nick.
		friends.BT_DelUser();
		Assert.True(del.gameObject.activeSelf);
		Assert.Equal("rookie", Text(del.transform, "Nick"));
		// Confirming sends the row's uid, 103, and the refreshed list then shows a different nick
		// in that row.
		Press<winFriends>(del.SendFriendsDelUser, new object[] { "Friends", "DelUser", 103 }, w => Text(w.Grid.GetChild(1), "Nick") == "newbie");
	}

	[Fact]
	public void TheMailboxListsTheMessagesAndAMessageSentInAConversationRefreshesIt()
	{
		EnterLobby();
		// A blink marker under the mailbox button lets the test check that opening the box hides
		// it.
		Transform blink = Scene.Add(Scene.Root("GUI"), "BottomGUI/BT_MailBox/Blink");
		winMailBoxShow box = Window<winMailBoxShow>("PageUp:UIButton PageDown:UIButton Grid:UIGrid "
			+ Row("RowPrefab", "uid mid Pos Nick Topic New:UISprite BT_ShowMsg:"));
		winMailBoxMsg talk = Window<winMailBoxMsg>("PageUp:UIButton PageDown:UIButton NewMsg:UIInput/Label Grid:UIGrid " + Row("RowPrefab", "Nick Msg Date"));
		Press<winMailBoxShow>(WC.OnClickWinMailBoxShow, "MailBox", "Show");

		Transform grid = box.Grid.transform;
		Assert.Equal(3, grid.childCount);
		Assert.Equal("Rematch?", Text(grid.GetChild(0), "Topic"));
		Assert.Equal("New", grid.GetChild(0).Find("New").GetComponent<UISprite>().spriteName);
		// A read message has an empty sprite name rather than a different sprite.
		Assert.Equal("", grid.GetChild(1).Find("New").GetComponent<UISprite>().spriteName);
		// On the first page PageUp is disabled and PageDown enabled.
		Assert.False(box.transform.Find("PageUp").GetComponent<UIButton>().isEnabled);
		Assert.True(box.transform.Find("PageDown").GetComponent<UIButton>().isEnabled);
		Assert.False(blink.gameObject.activeSelf);

		UICamera.hoveredObject = grid.GetChild(0).Find("BT_ShowMsg").gameObject;
		// Opening a message sends the other player's id from the hovered row.
		Press<winMailBoxMsg>(box.BT_ShowMsg, "MailBox", "Msg", 102);
		Assert.Equal("[ff0000]rival[-]", Text(talk.Grid.GetChild(0), "Nick"));
		// The other player's nick is shown red and one's own green.
		Assert.Equal("[00ff00]tester[-]", Text(talk.Grid.GetChild(1), "Nick"));
		Assert.Equal("Sure, tonight", Text(talk.Grid.GetChild(1), "Msg"));

		talk.transform.Find("NewMsg/Label").GetComponent<UILabel>().text = "gg";
		// Send adds 1 and the typed text after the id, and the refreshed window clears the input.
		Press<winMailBoxMsg>(talk.BT_Send, new object[] { "MailBox", "Msg", 102, 1, "gg" }, w => Text(w.transform, "NewMsg/Label") == "");
	}

	[Fact]
	public void TheAllianceShowsItsMembersAndInvitationsAndAStatusEditedInItsDialogRefreshesIt()
	{
		EnterLobby();
		winSojuszShow alliance = AllianceWindow();
		winSojuszEditUser edit = Window<winSojuszEditUser>("Status:UIPopupList Nick");
		UIPopupList status = edit.transform.Find("Status").GetComponent<UIPopupList>();
		// Wired as the inspector would wire it, so setting the popup's value reaches the dialog.
		EventDelegate.Add(status.onChange, edit.onStatusChange);
		Press<winSojuszShow>(WC.OnClickWinSojuszOpen, "Sojusz", "Open");

		Transform grid = alliance.Grid;
		Assert.Equal(8, grid.childCount);
		// 1500 of 3000 gives a bar value of 0.5.
		Assert.Equal(0.5f, alliance.transform.Find("Progress").GetComponent<UIProgressBar>().value);
		Assert.Equal("1500/3000", Text(alliance.transform, "Progress/Val"));
		Assert.False(alliance.transform.Find("Zaproszenie").gameObject.activeSelf);
		Assert.False(grid.GetChild(0).Find("BT_Edit").gameObject.activeSelf);
		Assert.Equal("SojuszStatus2", grid.GetChild(1).Find("Status").GetComponent<UISprite>().spriteName);
		Assert.True(grid.GetChild(3).Find("BT_Add").gameObject.activeSelf);
		Assert.Equal("hopeful", Text(grid.GetChild(6), "Nick"));

		UICamera.hoveredObject = grid.GetChild(1).Find("BT_Edit").gameObject;
		alliance.BT_EditUser();
		Assert.Equal("rival", Text(edit.transform, "Nick"));
		// The dialog preselects the member's current status, status 2 as items[1]. Choosing
		// items[2] sends 3, as items[1] sends 2 in the gold team dialog.
		Assert.Equal(status.items[1], status.value);
		status.value = status.items[2];
		Press<winSojuszShow>(edit.SendSojuszEditUser, new object[] { "Sojusz", "EditUser", 102, 3 },
			w => w.Grid.GetChild(1).Find("Status").GetComponent<UISprite>().spriteName == "SojuszStatus3");
	}

	[Fact]
	public void TheAllianceOpensASecondTimeWithItsRowPrefabsInTheGrid()
	{
		EnterLobby();
		// Row prefabs placed under the grid itself, which count among its children.
		winSojuszShow alliance = AllianceWindow("Grid/");
		Press<winSojuszShow>(WC.OnClickWinSojuszOpen, "Sojusz", "Open");
		Transform first = alliance.Grid.GetChild(3);
		// Opening again must destroy the old rows, and a destroyed Transform compares equal to
		// null in Unity.
		Press<winSojuszShow>(() => WC.OnClickWinSojusz("Open"), new object[] { "Sojusz", "Open" }, w => first == null);
		// The 8 rows plus the 3 prefabs under the grid make 11, which shifts the "hopeful" row
		// from index 6 to 9.
		Assert.True(Run(() => alliance.Grid.childCount == 11));
		Assert.Equal("hopeful", Text(alliance.Grid.GetChild(9), "Nick"));
		// Reopening must not add a second AvatarImg.
		Assert.Single(alliance.transform.Find("AV").GetComponents<AvatarImg>());
	}

	[Fact]
	public void TheTeamShowsItsSlotsAndADeleteConfirmedInItsDialogRefreshesIt()
	{
		EnterLobby();
		winTeamShow team = TeamWindow<winTeamShow>();
		winTeamDelUser del = Window<winTeamDelUser>("Nick");
		Press<winTeamShow>(WC.OnClickWinTeamOpen, "Team", "Open");

		Transform grid = team.Grid;
		Assert.Equal(4, grid.childCount);
		Assert.Equal("[a9a9a9][RL1][-] Red Lions I", Text(team.transform, "Nazwa"));
		Assert.Equal("350/1000", Text(team.transform, "ScrollElite/Val"));
		Assert.Equal("pl", team.transform.Find("Flag").GetComponent<UISprite>().spriteName);
		Assert.Equal("40", Text(grid.GetChild(2), "Pkt"));
		Assert.False(grid.GetChild(0).Find("BT_Del").gameObject.activeSelf);
		Assert.True(grid.GetChild(3).Find("BT_Add").gameObject.activeSelf);

		UICamera.hoveredObject = grid.GetChild(2).Find("BT_Del").gameObject;
		team.BT_DelUser();
		Assert.Equal("rookie", Text(del.transform, "Nick"));
		// Deleting a member leaves its slot in place with an empty nick.
		Press<winTeamShow>(del.SendTeamDelUser, new object[] { "Team", "DelUser", 103 }, w => Text(w.Grid.GetChild(2), "Nick") == "");
		Assert.False(del.gameObject.activeSelf);
		Assert.Single(team.transform.Find("AV").GetComponents<AvatarImg>());
	}

	[Fact]
	public void TheGoldTeamShowsItsSlotsAndAStatusEditedInItsDialogRefreshesIt()
	{
		EnterLobby();
		winGoldTeamShow gold = TeamWindow<winGoldTeamShow>();
		winGoldTeamEditUser edit = Window<winGoldTeamEditUser>("Status:UIPopupList Nick");
		UIPopupList status = edit.transform.Find("Status").GetComponent<UIPopupList>();
		EventDelegate.Add(status.onChange, edit.onStatusChange);
		Press<winGoldTeamShow>(WC.OnClickWinGoldTeamOpen, "GoldTeam", "Open");

		Transform grid = gold.Grid;
		Assert.Equal(5, grid.childCount);
		Assert.Equal("[a9a9a9][GLD][-] Golden Lions", Text(gold.transform, "Nazwa"));
		// The gold team formats its progress with spaces and separators, unlike the team's
		// "350/1000".
		Assert.Equal("500 / 1,000", Text(gold.transform, "ScrollElite/Val"));
		Assert.Equal("SojuszStatus3", grid.GetChild(2).Find("Status").GetComponent<UISprite>().spriteName);
		Assert.False(grid.GetChild(0).Find("BT_Edit").gameObject.activeSelf);
		Assert.True(grid.GetChild(3).Find("BT_Add").gameObject.activeSelf);

		UICamera.hoveredObject = grid.GetChild(2).Find("BT_Edit").gameObject;
		gold.BT_EditUser();
		Assert.Equal("rookie", Text(edit.transform, "Nick"));
		status.value = status.items[1];
		// The status picked as items[1] goes out as 2, and the row's sprite then follows it.
		Press<winGoldTeamShow>(edit.SendTeamEditUser, new object[] { "GoldTeam", "EditUser", 103, 2 },
			w => w.Grid.GetChild(2).Find("Status").GetComponent<UISprite>().spriteName == "SojuszStatus2");
		Assert.False(edit.gameObject.activeSelf);
		Assert.Single(gold.transform.Find("AV").GetComponents<AvatarImg>());
	}

	List<ArrayList> Requests()
	{
		// Every lobby "Windows" request in the order received, as value lists.
		return Server.Received.FindAll(r => r.Role == "lobby" && r.Pid == "Windows").ConvertAll(r => r.Values);
	}

	/// <summary>The user's press: checks the window request it sent, then waits until the answer has opened the window.</summary>
	T Press<T>(Action press, params object[] request) where T : WIN
	{
		return Press<T>(press, request, null);
	}

	/// <summary>As above, for a window already open: waits until it shows what the answer brought.</summary>
	T Press<T>(Action press, object[] request, Func<T, bool> shown) where T : WIN
	{
		T win = Scene.Get<T>("Windows/" + typeof(T).Name);
		// Counting before the press lets the check pick out the first request the press caused.
		int before = Requests().Count;
		press();
		Assert.True(Run(() => Requests().Count > before), "no request was sent");
		Assert.Equal(request, Requests()[before].ToArray());
		// With shown null, opening is enough; otherwise the window must also pass the check.
		Assert.True(Run(() => win.gameObject.activeSelf && (shown == null || shown(win))), typeof(T).Name + " did not show the answer");
		return win;
	}

	void NothingSent(Action press)
	{
		int before = Requests().Count;
		press();
		// Gives a request time to arrive before the count is compared.
		Run(() => false, 60);
		Assert.Equal(before, Requests().Count);
	}

	/// <summary>A window whose children are given by specs separated by spaces ("Name" has a UILabel, "Name:" is bare,
	/// "Name:Type,Type" has those), with its inspector fields linked to the children named after them.</summary>
	static T Window<T>(string specs) where T : WIN
	{
		List<string> list = new List<string>();
		foreach (string s in specs.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
			// Only the last path segment decides the kind: "Progress:UIProgressBar/Val" gives
			// "Progress:UIProgressBar/Val:UILabel", "BT_Msg:" gives "BT_Msg", and "Grid:UIGrid" is
			// kept as is.
			string last = s.Substring(s.LastIndexOf('/') + 1);
			list.Add(last.EndsWith(":") ? s.TrimEnd(':') : last.Contains(":") ? s : s + ":UILabel");
		}
		T win = Scene.Window<T>(list.ToArray());
		// Links fields by child name, so spec names must match the window's fields.
		Scene.Link(win.transform);
		return win;
	}

	/// <summary>The same specs under one child: Row("R", "uid Nick:") is "R/uid R/Nick:".</summary>
	static string Row(string row, string specs)
	{
		// The split keeps empty entries, so specs given here must not contain double spaces.
		return string.Join(" ", Array.ConvertAll(specs.Split(' '), s => row + "/" + s));
	}

	static winUser UserWindow()
	{
		winUser user = Window<winUser>("uiNick uiKlub uiSojusz uiElite uiExp uiAddDate uiSojuszStatus:UISprite MasterQuestGrid:UIGrid "
			+ "AV:UITexture,AvatarImg AVSpray:UITexture,AvatarImg AVSprayKrajowa:UITexture,AvatarImg AVSprayKlubowa:UITexture,AvatarImg "
			+ "AVKlub:UITexture,AvatarImg AVSojusz:UITexture,AvatarImg uiMasterQuestItemPrefab:uiMasterQuestItemPrefab "
			+ Row("uiMasterQuestItemPrefab", "Img:UISprite Count"));
		return user;
	}

	/// <summary>The alliance window, its row prefabs under prefabs ("" or "Grid/").</summary>
	static winSojuszShow AllianceWindow(string prefabs = "")
	{
		const string member = "uid Pos Nick Klub Elite ExpWeek status Status:UISprite OnLine:UISprite BT_Msg: BT_Edit: BT_Del: BT_Add:";
		// Prefab names get the same prefix as the rows, so the prefabs sit beside the rows or
		// under Grid.
		return Window<winSojuszShow>("Zaproszenie: BT_DailyQuestAlly: Nazwa Progress:UIProgressBar/Val AV: Grid:UIGrid Scroll:UIScrollView "
			+ prefabs + "SpanRowPrefab: " + Row(prefabs + "RowPrefab", member) + " " + Row(prefabs + "RowPrefabFree", member));
	}

	/// <summary>winTeamShow or winGoldTeamShow, its flag sprite on an atlas that has the flag "pl".</summary>
	static T TeamWindow<T>() where T : WIN
	{
		T win = Window<T>("Zaproszenie: Nazwa ScrollElite:UIProgressBar/Val AV: Flag:UISprite Grid:UIGrid Scroll:UIScrollView " + Row("RowPrefab", TeamRow));
		// A new atlas holding a "pl" sprite gives the flag the sprite name the team answer sets.
		UIAtlas atlas = new GameObject("Flags").AddComponent<UIAtlas>();
		atlas.spriteList.Add(new UISpriteData { name = "pl" });
		win.transform.Find("Flag").GetComponent<UISprite>().atlas = atlas;
		return win;
	}

	static string Text(Transform t, string path)
	{
		return t.Find(path).GetComponent<UILabel>().text;
	}

	static ArrayList L(params object[] items)
	{
		// Builds server answers and nested lists in the ArrayList form that Server.Push takes.
		return new ArrayList(items);
	}
}
