/*
 * Drives the client's chat paths against scripted server replies. One test submits a padded line
 * in the lobby and checks three things: the Chat packet, the cleared input, and the coloured echo
 * in the panel that was active. It also checks that a server line with uid 0 is translated. The
 * other test enters a world, opens and submits the say box with Return, and feeds GameLog pushes
 * into the kill feed.
 */
extern alias server;
using System.Collections;
using System.Collections.Generic;
using server::GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Lobby chat, the say in a world, the kill feed.</summary>
public class ChatTests : GameTest
{
	/// <summary>
	/// Reads the lines a UITextList under GUI/BottomGUI shows, so tests can wait on a panel or the
	/// kill feed filling.
	/// </summary>
	static List<string> Lines(string path)
	{
		return Scene.Get<UITextList>("GUI/BottomGUI/" + path).lines;
	}

	[Fact]
	public void AChatLineGoesToTheLobbyAndComesBackIntoThePanelItWasWrittenIn()
	{
		EnterLobby();
		ChatCtrl chat = Scene.Get<ChatCtrl>("GUI/BottomGUI/Chat");
		Transform panel1 = Scene.Add(chat.transform.parent, "ChatPanels/Panel1:UITextList");
		// A second panel is added and the first hidden, so the echo landing in Panel1 shows that
		// replies follow the active panel rather than always Panel0.
		chat.Panels = new[] { chat.Panels[0], panel1 };
		chat.Panels[0].gameObject.SetActive(false);
		UIInput input = chat.input.GetComponent<UIInput>();
		input.value = "  hello all ";

		chat.Submit();
		// The first value is 1, matching the active panel's index, and the text arrives trimmed of
		// the padding typed above.
		Assert.Equal(new ArrayList { 1, "hello all" }, Sent("lobby", "Chat").Values);
		Assert.Equal(string.Empty, input.value);
		Assert.True(Run(() => Lines("ChatPanels/Panel1").Count == 1));
		// Time, nick and text each sit in their own colour tag; the time is matched as any hh:mm
		// because it comes from the clock.
		Assert.Matches(@"^\[cccccc\]\[\d\d:\d\d\]\[-\] \[00ff00\]tester:\[-\] \[ffffff\]hello all\[-\]$", Lines("ChatPanels/Panel1")[0]);

		// A line from the server itself (uid 0) is translated.
		Server.Push("lobby", "Chat", new ArrayList { new ArrayList { 0, 0, "12:00", "Server", "{lng_Kasa}" } });
		// The pushed line's second value is 0, so it lands in Panel0 while Panel1 keeps the
		// earlier echo.
		Assert.True(Run(() => Lines("ChatPanels/Panel0").Count == 1));
		Assert.Equal("[cccccc][12:00][-] [00ff00]Server:[-] [ffffff]cash[-]", Lines("ChatPanels/Panel0")[0]);
	}

	[Fact]
	public void InAWorldEnterSendsTheSayOnTheWorldConnectionAndTheGameLogFillsTheKillFeed()
	{
		EnterLobby();
		PlayerPrefs.SetInt("FirstEnter", 1);
		UC.ConnectW(StandInServer.Host, Server.WorldPort, "w1");
		SceneManager.LoadSceneAsync("arena");
		GameObject exit = GameObject.Find("GUI").transform.Find("BottomGUI/BT_Exit").gameObject;
		// Waits for both the exit button and the world connection; the say can only be checked on
		// the world connection once it is up.
		Assert.True(Run(() => exit.activeSelf && UC.NCW.isConnected));

		UIInput say = Scene.Get<UIInput>("GUI/BottomGUI/WinSay");
		Press(KeyCode.Return);
		Assert.True(say.gameObject.activeSelf);
		say.value = " over here ";
		Press(KeyCode.Return);
		Assert.False(say.gameObject.activeSelf);
		// In a world the say is sent with 100 in place of a panel index, trimmed like the lobby
		// line, and no Chat goes to the lobby.
		Assert.Equal(new ArrayList { 100, "over here" }, Sent("world", "Chat").Values);
		Assert.DoesNotContain(Server.Received, r => r.Role == "lobby" && r.Pid == "Chat");

		Server.Push("world", "GameLog", new ArrayList { "Enter", "bob", 1 });
		Server.Push("world", "GameLog", new ArrayList { "Kill", "tester", "" });
		Assert.True(Run(() => Lines("GameLog").Count == 2));
		// An Enter entry reads as "bob join"; a Kill with an empty victim shows the victim as Bot,
		// with green killer and red victim tags.
		Assert.Equal(new[] { "bob join", "[00ff00]tester[-] kill [ff0000]Bot[-]" }, Lines("GameLog").ToArray());
	}
}
