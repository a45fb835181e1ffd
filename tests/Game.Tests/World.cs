using System;
using UnityEngine;
using Xunit;

/// <summary>The world's scene pieces and entering a world, for the tests of the in-world jobs.</summary>
static class World
{
	public static Transform Windows
	{
		get { return GameObject.Find("Windows").transform; }
	}

	/// <summary>The lobby with the world windows, then the start-scene pieces a world uses (kept across loads) and the models
	/// the world's bundles hold: fighters with a capsule and an animator, loot with LootCtrl, a destructible with Animation.</summary>
	public static void Lobby(Action enterLobby)
	{
		PlayerPrefs.SetInt("FirstEnter", 1);
		winWorldsList list = Scene.Window<winWorldsList>("Grid:UIGrid", "Scroll:UIScrollView", "RowPrefab/BT_EnterWorld:UIButton/Enabled",
			"RowPrefab/BT_EnterWorld/Disabled", "RowPrefab/HOST:UILabel", "RowPrefab/PORT:UILabel", "RowPrefab/wid:UILabel",
			"RowPrefab/Nazwa:UILabel", "RowPrefab/Mapa:UILabel", "RowPrefab/OnLine:UILabel", "RowPrefab/EliteLVL:UILabel", "RowPrefab/ExpLVL:UILabel");
		list.Grid = list.transform.Find("Grid");
		list.Scroll = list.transform.Find("Scroll");
		list.RowPrefab = list.transform.Find("RowPrefab");
		list.RowPrefab.Find("BT_EnterWorld/Enabled").gameObject.SetActive(false);
		list.RowPrefab.Find("BT_EnterWorld/Disabled").gameObject.SetActive(false);
		string[] row = { "uid", "Pos:UILabel", "Nick:UILabel", "Klub:UILabel", "Pkt:UILabel", "Flag:UISprite", "Tlo:UISprite" };
		winWorldStat1 stat = Scene.Window<winWorldStat1>("Grid:UIGrid");
		stat.Grid = stat.transform.Find("Grid");
		stat.RowPrefab = Scene.Add(stat.transform, "RowPrefab/uid:UILabel", "RowPrefab/Kill:UILabel", "RowPrefab/Die:UILabel", "RowPrefab/Win:UILabel").parent;
		winTopPolice top = Scene.Window<winTopPolice>("Grid:UIGrid", "DayNext:UIButton", "DayPrev:UIButton", "PageUp:UIButton", "PageDown:UIButton", "Day:UILabel");
		top.Grid = top.transform.Find("Grid");
		top.RowPrefab = Scene.Add(top.transform, "RowPrefab/uid:UILabel").parent;
		foreach (string part in row) {
			Scene.Add(stat.RowPrefab, part);
			Scene.Add(top.RowPrefab, part);
		}
		Scene.Window<winRespawn>("RespawnButton/Label:UILabel");
		Scene.Window<winTauntsNextLvl>("Name:UILabel", "Keybord:UILabel");
		enterLobby();

		Transform kept = Scene.Add(Scene.Root("World"), "InfoBoxes:InfoBoxController", "InfoBox:UIFollowTarget/LabelName:UILabel", "InfoBox/LabelName2:UILabel",
			"InfoBox/Flag:UISprite", "InfoBox/Emote:UITexture", "InfoBox/AvatarInfo:HUDText", "InfoBox/Say:HUDText", "InfoBox/ProgressHP:UIProgressBar,UISprite",
			"Listener:AudioListenerCtrl", "Ambient:AudioSource,EnvSounds", "Camera:Camera,ARPGCameraController,ARPGFollowCameraController").parent;
		kept.gameObject.AddComponent<DontDestroyOnLoad>();
		kept.Find("InfoBoxes").GetComponent<InfoBoxController>().InfoBoxPrefab = kept.Find("InfoBox").gameObject;
		Spawner spawner = Scene.Add(kept, "Spawner:Spawner").GetComponent<Spawner>();
		// The fighter prefab is active, as a prefab is, so its clones wake at Instantiate.
		spawner.FighterPrefab = Scene.Add(kept, "Fighter:woInfo,UltrasInfo,NetworkInterpolatedTransform,WatchDog/InfoBox", "Fighter/Text_Plume").parent;
		spawner.FighterFX = new[] { Scene.Add(kept, "Aura"), Scene.Add(kept, "Halo") };
		spawner.Sounds = new Transform[0];
		spawner.ArrowClick = Scene.Add(kept, "ArrowClick").gameObject;
		Transform camera = kept.Find("Camera");
		camera.tag = "MainCamera";
		PlayerCamera follow = camera.gameObject.AddComponent<PlayerCamera>();
		follow.myCamera = camera.GetComponent<Camera>();
		follow.AlowedCameraName = new string[0];
		follow.ShowObjectOnLoadLevel = new Transform[0];
		// The flag system and its flags and bases are start-scene roots of their own, set up before the system wakes.
		GameObject system = new GameObject("CTF");
		system.SetActive(false);
		CTFSystem ctf = system.AddComponent<CTFSystem>();
		ctf.flagBlue = Scene.Root("FlagBlue").gameObject.AddComponent<FlagController>().transform;
		ctf.flagRed = Scene.Root("FlagRed").gameObject.AddComponent<FlagController>().transform;
		ctf.BaseBlue = Scene.Root("BaseBlue");
		ctf.BaseRed = Scene.Root("BaseRed");
		system.SetActive(true);
		Scene.Get<GUIGameController>("GUI").MiniMapPrefab = Scene.Add(kept, "MiniMapPrefab");

		GameObject fighter = AssetsCtrl.get("ultras", "Ultras");
		fighter.AddComponent<CapsuleCollider>();
		fighter.AddComponent<Animator>();
		LootCtrl loot = AssetsCtrl.get("beer", "Beer").AddComponent<LootCtrl>();
		loot.ActiveObjects = loot.onDestroyObjects = new Transform[0];
		AssetsCtrl.get("barrel", "Barrel").AddComponent<Animation>();
		StandInPlayer.Frame();
	}

	/// <summary>Presses the enter button of the world list's first row.</summary>
	public static void PressEnter()
	{
		UICamera.hoveredObject = Windows.Find("winWorldsList/Grid").GetChild(0).Find("BT_EnterWorld").gameObject;
		Scene.Get<winWorldsList>("Windows/winWorldsList").BT_WorldEnter();
		UICamera.hoveredObject = null;
	}

	/// <summary>From the lobby: waits for the world list, presses enter and waits for the world's objects.</summary>
	public static void Enter()
	{
		Assert.True(Run(() => Windows.Find("winWorldsList/Grid").childCount == 3));
		PressEnter();
		Assert.True(Run(() => CTFSystem.getInstance().BaseRed.name == "23"), "the world's objects did not arrive");
	}

	public static Transform WO(int wid)
	{
		woInfo woi = Spawner.getWO(wid);
		return woi == null ? null : woi.transform;
	}

	static bool Run(Func<bool> until)
	{
		return StandInPlayer.RunUntil(until, 1200, 2);
	}
}
