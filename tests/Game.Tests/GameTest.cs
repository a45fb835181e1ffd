extern alias server;
using System;
using System.IO;
using System.Threading;
using server::GameServer;
using UnityEngine;
using Xunit;

[CollectionDefinition("Game", DisableParallelization = true)]
public class GameCollection
{
}

/// <summary>
/// Tests share the game's static singletons, so they run one at a time; each starts on an empty
/// scene with its own PlayerPrefs file.
/// </summary>
[Collection("Game")]
public abstract class GameTest : IDisposable
{
	protected StandInServer Server;

	protected GameTest()
	{
		Statics.Restore();
		// The asset pools are objects Restore keeps; a fresh process has them empty.
		AssetsCtrl.Clear();
		Thread.Sleep(20);
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"));
		StandInPlayer.Reset();
	}

	public virtual void Dispose()
	{
		if (Server != null)
			Server.Stop();
		StandInPlayer.Reset();
	}

	protected static string ServerData
	{
		get { return Path.Combine(AppContext.BaseDirectory, "data"); }
	}

	/// <summary>Starts the stand-in game server on free ports and points the engine's web requests at it.</summary>
	protected StandInServer StartServer(string data = null)
	{
		Server = StandInServer.Start(data ?? ServerData, 0, 0, 0);
		Environment.SetEnvironmentVariable("UNITY_WEB_ROOT", "http://127.0.0.1:" + Server.HttpPort);
		return Server;
	}

	/// <summary>Runs frames until the server got the packet (role "lobby" or "world", PID name); null if it never came.</summary>
	protected Received Sent(string role, string pid, int frames = 1200)
	{
		Received found = null;
		Run(() => (found = Server.Received.Find(r => r.Role == role && r.Pid == pid)) != null, frames);
		return found;
	}

	protected static UltraConnection UC
	{
		get { return UltraConnection.getInstance(); }
	}

	protected static bool Run(Func<bool> until, int frames = 1200)
	{
		return StandInPlayer.RunUntil(until, frames, 2);
	}

	/// <summary>Presses a key for one frame and lets it go.</summary>
	protected static void Press(KeyCode key)
	{
		Input.SetKey(key, true);
		StandInPlayer.Frame();
		Input.SetKey(key, false);
		StandInPlayer.Frame();
	}

	/// <summary>Types the nick and password into the login window, once it is open, and presses its button.</summary>
	protected static void LogIn(string nick, string pass)
	{
		winLogin login = Scene.Get<winLogin>("Windows/winLogin");
		Assert.True(Run(() => login.gameObject.activeSelf), "the login window did not open");
		login.transform.Find("Nick").GetComponent<UIInput>().value = nick;
		login.transform.Find("Pass").GetComponent<UIInput>().value = pass;
		login.BT_LOGIN();
	}

	/// <summary>The server, the start scene with the HUD and the session windows, logged in as tester and in the lobby.</summary>
	protected void EnterLobby()
	{
		StartServer();
		Scene.Hud();
		Scene.SessionWindows();
		Spawner spawner = new GameObject("Spawner").AddComponent<Spawner>();
		spawner.FighterFX = new Transform[0];
		spawner.Sounds = new Transform[0];
		StartScene.Create();
		LogIn("tester", "secret");
		Assert.NotNull(Sent("lobby", "InitGUI"));
		Assert.True(Run(() => Scene.Get<UILabel>("GUI/BottomGUI/Zegar").text.Contains(":")), "the lobby HUD was not filled");
	}
}
