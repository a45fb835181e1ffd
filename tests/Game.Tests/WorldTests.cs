/*
 * Tests the path from the world list into a world and back out. They cover the rows and buttons,
 * the Login and WorldInit packets, spawned objects and their components, objects that arrive
 * before the own avatar, removal, respawn and watchdog drop-out, mouse moves and interpolation,
 * world-connection windows, and exit. Each test builds the scene through World.Lobby, with
 * EnterLobby from GameTest, and most enter the first world with World.Enter. Assertions read the
 * server's record of received packets through Sent and Server.Received, and poll scene state with
 * Run.
 */
extern alias server;
using System.Collections;
using System.Collections.Generic;
using server::GameServer;
using UnityEngine;
using Xunit;
using static World;

/// <summary>The world list, entering a world, world objects, moving, in-world stats and leaving.</summary>
public class WorldTests : GameTest
{
	void Lobby()
	{
		World.Lobby(EnterLobby);
	}

	void EnterWorld()
	{
		Lobby();
		World.Enter();
	}

	[Fact]
	public void TheWorldListShowsEveryGroupAndEnterLoadsTheWorldThatWorldInitSetsUp()
	{
		Lobby();
		Transform grid = Windows.Find("winWorldsList/Grid");
		// Three groups give three rows; the labels are read only after all three exist.
		Assert.True(Run(() => grid.childCount == 3));

		// Read row by row in this order, so shown holds eight entries per row.
		string[] labels = { "HOST", "PORT", "wid", "Nazwa", "Mapa", "OnLine", "EliteLVL", "ExpLVL" };
		List<string> shown = new List<string>();
		foreach (Transform row in grid)
			foreach (string label in labels)
				shown.Add(row.Find(label).GetComponent<UILabel>().text);
		string port = Server.WorldPort.ToString();
		Assert.Equal(new[] { "127.0.0.1", port, "w1", "Arena", "arena", "3/50", "1-99", "0-100000", "127.0.0.1", port, "w2", "Docks", "docks",
			"0/50", "20-99", "0-100000", "127.0.0.1", port, "w3", "Cup final", "stadium", "", "", "" }, shown);
		Transform open = grid.GetChild(0).Find("BT_EnterWorld"), closed = grid.GetChild(1).Find("BT_EnterWorld"), away = grid.GetChild(2).Find("BT_EnterWorld");
		Assert.True(open.Find("Enabled").gameObject.activeSelf && open.GetComponent<UIButton>().enabled);
		Assert.True(closed.Find("Disabled").gameObject.activeSelf && !closed.GetComponent<UIButton>().enabled);
		Assert.False(away.gameObject.activeSelf);

		PressEnter();
		Received login = Sent("world", "Login");
		// Values 1 and 2 of Login carry the token pair, and the last value is the chosen world id.
		Assert.Equal(new object[] { "Token", "tok-tester" }, login.Values.GetRange(1, 2).ToArray());
		Assert.Equal("w1", login.Values[login.Values.Count - 1]);
		// With CamType set to 1, another test sees 1 as the second value here, so this value
		// follows the saved camera setting.
		Assert.Equal(new ArrayList { "w1", 2 }, Sent("world", "WorldInit").Values);
		Assert.Equal(new ArrayList { "w1", 2 }, Sent("lobby", "WorldInit").Values);
		// The map name comes from the first row's Mapa column.
		Assert.Equal("arena", AssetsCtrl.Mapa);
		Assert.False(Windows.Find("winWorldsList").gameObject.activeSelf);

		Assert.True(Run(() => Spawner.getInstance().LevelActive()));
		Transform bottom = GameObject.Find("GUI").transform.Find("BottomGUI");
		Assert.Equal("Arena", bottom.Find("WorldName").GetComponent<UILabel>().text);
		Assert.False(Me.FriendlyFire);
		Assert.NotNull(GameObject.Find("GUI").transform.Find("MiniMap"));
		Assert.True(bottom.Find("TopPolice").gameObject.activeSelf && bottom.Find("BT_Exit").gameObject.activeSelf);
		AudioSource ambient = GameObject.Find("World").transform.Find("Ambient").GetComponent<AudioSource>();
		Assert.True(ambient.isPlaying);
		Assert.Equal("ambient", ambient.clip.name);
	}

	[Fact]
	public void TheWorldsObjectsSpawnWithTheirComponents()
	{
		Lobby();
		// The BoxCollider gives the barrel the unit box used by the info-box height check below.
		AssetsCtrl.get("barrel", "Barrel").AddComponent<BoxCollider>();
		World.Enter();

		// Advances one frame before the component checks.
		StandInPlayer.Frame();
		woInfo me = Spawner.getWO(1), rival = Spawner.getWO(2), bot = Spawner.getWO(3);
		Assert.Equal(1, Me.WID);
		Assert.Equal("Player", me.tag);
		Assert.Same(me.UC, UltrasController.getInstance());
		// The own object has UC and NIT on and WD off; the others below get the opposite for UC
		// and WD.
		Assert.True(me.UC.enabled && me.NIT.enabled && !me.WD.enabled);
		Assert.Equal(new Vector3(40, 0, 40), me.transform.position);
		// Exactly one Aura clone, so no effect was added twice.
		Assert.Single(me.GetComponentsInChildren<Transform>(), t => t.name == "Aura(Clone)");
		foreach (woInfo other in new[] { rival, bot }) {
			Assert.Equal("Fighter", other.tag);
			Assert.Equal(8, other.Avatar.gameObject.layer);
			Assert.True(other.NIT.enabled && other.WD.enabled && !other.UC.enabled);
		}
		Assert.Equal(new Vector3(44, 0, 40), rival.transform.position);
		Assert.Equal("rival", rival.UI.nick);
		Transform listener = GameObject.Find("World").transform.Find("Listener");
		// The audio listener is moved onto the own object within a few frames.
		Assert.True(Run(() => Vector3.Distance(listener.position, me.transform.position) < 0.01f));

		Assert.Equal("SkrzynkaObjects", WO(10).tag);
		Assert.NotNull(Spawner.getWO(10).CrateCtrl);
		Assert.Equal("Loot", WO(11).tag);
		Assert.NotNull(Spawner.getWO(11).LC);
		Assert.Equal("Spray", WO(12).tag);
		Assert.NotNull(Spawner.getWO(12).Spray);
		// A spray's picture still downloading when the address changes, or one that fails, is not cached; one that arrives is.
		Spray spray = Spawner.getWO(12).Spray;
		// The frame lets the first download start before the address changes.
		spray.SetUrl("https://www.gamehost.example/av/u/101.jpg");
		StandInPlayer.Frame();
		spray.SetUrl("https://www.gamehost.example/av/u/102.jpg");
		// For 300 frames nothing is cached: neither the dropped address nor the failing one.
		Assert.False(Run(() => Spray.CACHE.Count > 0, 300));
		spray.SetUrl("https://www.gamehost.example/av/u/101.jpg");
		Assert.True(Run(() => Spray.CACHE.ContainsKey("https://www.gamehost.example/av/u/101.jpg")));
		Assert.Equal("DestroyObjects", WO(13).tag);
		Assert.NotNull(Spawner.getWO(13).DOC);
		// The barrel stands at height 1: its info box sits 0.2 over the top of its unit box.
		Assert.Equal(1.7f, WO(13).Find("InfoBox").position.y, 3);
		// The flag system came through the world's load along with its flags.
		CTFSystem ctf = CTFSystem.getInstance();
		Assert.True(ctf != null);
		// The world's load renames the flags to these ids.
		Assert.Equal("20", ctf.flagBlue.name);
		Assert.Equal("21", ctf.flagRed.name);
		Assert.Equal(new Vector3(80, 0, 80), ctf.flagRed.position);
		Assert.Equal("Base", ctf.BaseBlue.tag);
		// A second system, as a reloaded scene brings, goes with its own flags and bases; the first one stays.
		GameObject again = new GameObject("CTF");
		again.SetActive(false);
		CTFSystem copy = again.AddComponent<CTFSystem>();
		Transform[] parts = { copy.flagRed = new GameObject("FlagRed").transform, copy.flagBlue = new GameObject("FlagBlue").transform,
			copy.BaseRed = new GameObject("BaseRed").transform, copy.BaseBlue = new GameObject("BaseBlue").transform };
		again.SetActive(true);
		StandInPlayer.Frame();
		Assert.Same(ctf, CTFSystem.getInstance());
		// A destroyed GameObject compares equal to null, so this checks that the new system and
		// all four of its parts were destroyed.
		Assert.True(again == null && System.Array.TrueForAll(parts, t => t == null));
		// This is the same point as the respawn position checked in the next test.
		Assert.Equal(new Vector3(18, 0, 18), ctf.BaseBlue.position);
	}

	[Fact]
	public void AnObjectSentBeforeTheOwnAvatarWaitsAndIsAskedForAgain()
	{
		Lobby();
		Assert.True(Run(() => Windows.Find("winWorldsList/Grid").childCount == 3));
		PressEnter();
		Assert.NotNull(Sent("world", "Login"));
		// These replies arrive before the own avatar; the world still finishes loading, but object
		// 9 is not created.
		Server.PushReplies("world", "woInfo 9");
		Assert.True(Run(() => CTFSystem.getInstance().BaseRed.name == "23"));
		Assert.False(Spawner.existWO(9));

		Server.PushReplies("world", "Newcomer");
		Assert.True(Run(() => Spawner.existWO(9)));
		// The client asks for object 9 again by its id alone.
		Assert.Equal(new ArrayList { 9 }, Sent("world", "woInfo").Values);
		Assert.Equal("guest", Spawner.getWO(9).UI.nick);
	}

	[Fact]
	public void RemoveWOWatchDogAndRespawnTakeObjectsAway()
	{
		EnterWorld();
		// The transform is kept to show that respawn reuses the same object.
		Transform body = WO(1);
		Server.PushReplies("world", "Died");
		winRespawn respawn = Scene.Get<winRespawn>("Windows/winRespawn");
		Assert.True(Run(() => respawn.gameObject.activeSelf));
		Assert.Equal("Respawn 10 {Tokeny}", respawn.transform.Find("RespawnButton/Label").GetComponent<UILabel>().text);
		respawn.OnClickRespawnButton();
		// The respawn choice goes to the world connection.
		Assert.Equal(new ArrayList { "Respawn", "OK" }, Sent("world", "Windows").Values);
		Assert.True(Run(() => !respawn.gameObject.activeSelf));
		// The pooled body comes back with one of each effect: the old ones are destroyed.
		Assert.Same(body, WO(1));
		Assert.Equal(new Vector3(18, 0, 18), body.position);
		Assert.Single(body.GetComponentsInChildren<Transform>(), t => t.name == "Aura(Clone)");
		Assert.Single(body.GetComponentsInChildren<Transform>(), t => t.name == "Halo(Clone)");

		// Loot rises and goes; a removal for another world is ignored.
		Server.Push("world", "RemoveWO", new ArrayList { "w2", 10 });
		Server.PushReplies("world", "LootTaken");
		Transform loot = WO(11);
		float top = 0;
		// Records the loot's highest y while it exists; a destroyed object compares equal to null,
		// so top keeps its last value.
		Assert.True(Run(() => { top = loot != null ? Mathf.Max(top, loot.position.y) : top; return !Spawner.existWO(11); }));
		Assert.True(top > 1, "the loot did not rise");
		Assert.True(Spawner.existWO(10));

		// A frame ten past the last: the bot it leaves out is given up, the rival it names stays.
		Server.Push("world", "Move", new ArrayList { 20, new ArrayList { 2 } });
		Assert.True(Run(() => !Spawner.existWO(3)));
		Assert.True(Spawner.existWO(2));
	}

	[Fact]
	public void HoldingTheMouseOnTheGroundSendsMovesAndTheOthersGlideToTheirPlaces()
	{
		PlayerPrefs.SetInt("CamType", 1);
		EnterWorld();
		// The saved free camera is on, kept, and reported to the servers.
		Assert.True(PlayerCamera.getInstance().C.enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("CamType"));
		Assert.Equal(new ArrayList { "w1", 1 }, Sent("world", "WorldInit").Values);
		// A 100 × 1 × 100 box centred at y −0.5 has its top face at y 0, spanning 0 to 100 on x
		// and z.
		Transform ground = new GameObject("Ground").transform;
		ground.position = new Vector3(50, -0.5f, 50);
		ground.gameObject.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
		ground.tag = "Terrain";
		ground.gameObject.layer = 8;
		Transform rival = WO(2);
		HashSet<Vector3> path = new HashSet<Vector3>();

		Camera camera = Camera.main;
		Input.SetMousePosition(camera.WorldToScreenPoint(new Vector3(44, 0, 44)));
		Input.SetMouseButton(0, true);
		// The button is held while the rival's position is sampled each step; the set keeps only
		// distinct positions.
		StandInPlayer.RunUntil(() => { path.Add(rival.position); return false; }, 60, 5);
		Input.SetMouseButton(0, false);
		Run(() => { path.Add(rival.position); return false; }, 30);

		List<Received> moves = Server.Received.FindAll(r => r.Role == "world" && r.Pid == "Move");
		// The range allows for timing differences in how many moves a 60-frame hold sends.
		Assert.InRange(moves.Count, 5, 11);
		// The first move is the clicked ground point.
		Assert.Equal(new Vector3(44, 0, 44), Sent(moves[0]), new Near());
		Transform me = WO(1);
		// The last move sent must match where the own object ends up, and the rival must reach 46,
		// 0, 42.
		Assert.True(Run(() => Vector3.Distance(Sent(moves[moves.Count - 1]), me.position) < 0.01f && Vector3.Distance(new Vector3(46, 0, 42), rival.position) < 0.01f));
		// More than three distinct positions mean the rival moved through intermediate points
		// rather than jumping.
		Assert.True(path.Count > 3, "the rival jumped");
		Assert.Same(me.Find("Avatar"), PlayerCamera.getInstance().FC.target);
		Assert.Same(me.Find("Avatar"), PlayerCamera.getInstance().C.target);
		// The camera must sit 10 units from the own object, to two decimals.
		Assert.Equal(10, Vector3.Distance(camera.transform.position, me.position), 2);
	}

	static Vector3 Sent(Received move)
	{
		// Each value must be a boxed float; the unboxing cast throws on any other boxed type, such
		// as double.
		return new Vector3((float)move.Values[0], (float)move.Values[1], (float)move.Values[2]);
	}

	/// <summary>
	/// Treats vectors within 0.01 of each other as equal, for comparing sent moves.
	/// </summary>
	class Near : IEqualityComparer<Vector3>
	{
		public bool Equals(Vector3 a, Vector3 b)
		{
			return Vector3.Distance(a, b) < 0.01f;
		}

		public int GetHashCode(Vector3 v)
		{
			// Returning a constant puts all vectors in one bucket, so Equals alone decides; a real
			// hash would separate near vectors that Equals calls equal.
			return 0;
		}
	}

	[Fact]
	public void TabShowsTheWorldStatsAndTheWorldWindowsShowTheirDataAndAnswerOnTheWorldConnection()
	{
		EnterWorld();
		Input.SetKey(KeyCode.Tab, true);
		winWorldStat1 stat = Scene.Get<winWorldStat1>("Windows/winWorldStat1");
		Assert.True(Run(() => stat.gameObject.activeSelf));
		// Holding Tab opens the stats window and sends one Windows request on the world
		// connection.
		Assert.Equal(new ArrayList { "WorldStat" }, Sent("world", "Windows").Values);
		Transform row = stat.Grid.GetChild(1);
		Assert.Equal("rival", row.Find("Nick").GetComponent<UILabel>().text);
		Assert.Equal("2", row.Find("Kill").GetComponent<UILabel>().text);
		// The {Kasa} placeholder is kept as it came.
		Assert.Equal("200 {Kasa}", row.Find("Win").GetComponent<UILabel>().text);
		Input.SetKey(KeyCode.Tab, false);
		Assert.True(Run(() => !stat.gameObject.activeSelf));

		Server.PushReplies("world", "TauntLevel");
		winTauntsNextLvl taunts = Scene.Get<winTauntsNextLvl>("Windows/winTauntsNextLvl");
		Assert.True(Run(() => taunts.gameObject.activeSelf));
		Assert.Equal("X", taunts.transform.Find("Keybord").GetComponent<UILabel>().text);

		Scene.Get<GUIWindowsCtrl>("Windows").OnClickWinTopPolice();
		winTopPolice top = Scene.Get<winTopPolice>("Windows/winTopPolice");
		Assert.True(Run(() => top.gameObject.activeSelf));
		Assert.Equal("today", top.transform.Find("Day").GetComponent<UILabel>().text);
		Assert.Equal("tester", top.Grid.GetChild(1).Find("Nick").GetComponent<UILabel>().text);
		// DayNext is disabled on the first page shown, today.
		Assert.False(top.transform.Find("DayNext").GetComponent<UIButton>().isEnabled);
		top.DayPrev();
		// DayPrev sends a three-value world packet whose second value is 1.
		Assert.True(Run(() => Server.Received.Exists(r => r.Role == "world" && r.Values.Count == 3 && (int)r.Values[1] == 1)));
		// None of the world windows' requests went to the lobby connection.
		Assert.DoesNotContain(Server.Received, r => r.Role == "lobby" && r.Pid == "Windows");
	}

	[Fact]
	public void WorldExitDropsTheWorldConnectionAndGoesBackToTheLobby()
	{
		Lobby();
		// The spray asset gets a renderer with a material before entering, so the spawned spray
		// has one.
		AssetsCtrl.get("spray", "Spray").AddComponent<MeshRenderer>().sharedMaterial = new Material();
		World.Enter();
		// Reading Renderer.material gives this renderer its own material instance, whose
		// destruction is checked at the end.
		Material sprayed = Spawner.getWO(12).Avatar.GetComponent<Renderer>().material;
		// The count before exit lets the wait below detect a new InitGUI.
		int initGui = Server.Received.FindAll(r => r.Pid == "InitGUI").Count;
		Scene.Add(GameObject.Find("GUI").transform, "BottomGUI/BT_Exit:ButtonExit").GetComponent<ButtonExit>().OnClick2();
		Assert.NotNull(Sent("world", "WorldExit"));
		Assert.True(Run(() => Server.Received.FindAll(r => r.Pid == "InitGUI").Count > initGui));

		// After exit, NCW reports disconnected and NC stays connected.
		Assert.False(UC.NCW.isConnected);
		Assert.True(UC.NC.isConnected);
		Assert.False(GameObject.Find("GUI").transform.Find("BottomGUI/BT_Exit").gameObject.activeSelf);
		Assert.True(GameObject.Find("GUI").transform.Find("MainGUI").gameObject.activeSelf);
		Assert.False(GameObject.Find("World").transform.Find("Ambient").GetComponent<AudioSource>().isPlaying);
		// The own object is gone after exit.
		Assert.False(Spawner.existWO(1));
		Assert.True(Run(() => sprayed == null), "the spray's material outlived it");
	}
}
