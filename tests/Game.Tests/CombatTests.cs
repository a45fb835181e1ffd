/*
 * Tests fighting, held items, HUD boosters and passives, and the over-head info box against
 * scripted server replies. EnterArmed builds the world objects fighting looks up before
 * World.Enter, so the attack ray, hand and head anchors, thrown bottle, barrel debris and HUD
 * timers exist when tests query them. Point aims the mouse, Click presses and releases over two
 * frames, Played reads animator bools by reflection, and Atacks counts sent attacks.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Combat, items in hand, the HUD's fight state; the over-head info.</summary>
public class CombatTests : GameTest
{
	/// <summary>The world with what fighting looks up: the objects' shell takes the pointer's ray (a collider on layer 8, as
	/// the hit transform must carry woInfo) and shows battle texts, the fighter model has a head and a right hand, the
	/// thrown bottle carries ThrowObj, the barrel leaves debris, the HUD has the mouse attack's slot and a passive slot.</summary>
	void EnterArmed()
	{
		World.Lobby(EnterLobby);
		Transform shell = GameObject.Find("World").transform.Find("Fighter");
		// Layer 8 plus this collider is what the pointer's ray must hit; the collider is centred
		// one unit up, the same height Point aims at.
		shell.gameObject.layer = 8;
		BoxCollider box = shell.gameObject.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 1, 0);
		box.size = new Vector3(1.2f, 2.4f, 1.2f);
		Scene.Add(shell, "Text_Plume:BattleTextSource");
		GameObject model = AssetsCtrl.get("ultras", "Ultras");
		model.AddComponent<Avatar>();
		// Hand_R/InHand is the anchor a held item hangs from and Head carries the cap; one test
		// deletes InHand to see that nothing is kept.
		Scene.Add(model.transform, "Hand_R/InHand", "Head");
		AssetsCtrl.get("in_hands", "Bottle").AddComponent<ThrowObj>();
		DestroyObject debris = AssetsCtrl.get("barrel", "Barrel").AddComponent<DestroyObject>();
		// The single Debris entry is what the barrel test later finds as Debris(Clone) after the
		// barrel breaks; OnDestroy stays an empty list.
		debris.OnExplode = new List<Transform> { Scene.Add(Scene.Root("World"), "Debris") };
		debris.OnDestroy = new List<Transform>();
		// The boosters' counts sit beside their timers, under the boosters' own widgets.
		Scene.Add(GameObject.Find("GUI").transform, "BottomGUI/Atak1/Pasek:UISprite,SimpleTimer", "BottomGUI/Passive1/BW:UISprite,SimpleTimer",
			"BottomGUI/Passive1/Show:UISprite,SimpleTimer", "BottomGUI/DopZdrowie:UISprite", "BottomGUI/DopAtak:UISprite",
			"BottomGUI/DopObrona:UISprite", "BottomGUI/DopSpeed:UISprite", "BottomGUI/RedFlare:UISprite");
		World.Enter();
	}

	static void Point(Transform target)
	{
		// Aims one unit above the pivot so the screen point falls inside the shell's collider
		// rather than at its bottom edge.
		Input.SetMousePosition(Camera.main.WorldToScreenPoint(target.position + Vector3.up));
	}

	static void Click()
	{
		Input.SetMouseButton(0, true);
		// Each Frame call advances one update, so the button is seen down in one frame and up in
		// the next; a click needs both.
		StandInPlayer.Frame();
		Input.SetMouseButton(0, false);
		StandInPlayer.Frame();
	}

	/// <summary>Whether the animator's bool was set (the stand-in keeps parameters it does not show).</summary>
	static bool Played(Animator animator, string name)
	{
		// Reads the hidden parameters dictionary by reflection; a missing dictionary, an unknown
		// name or a false value all count as not played.
		object values = typeof(Animator).GetField("parameters", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(animator);
		object v = null;
		return values != null && ((Dictionary<string, object>)values).TryGetValue(name, out v) && (bool)v;
	}

	static T Hud<T>(string path) where T : Component
	{
		return Scene.Get<T>("GUI/BottomGUI/" + path);
	}

	static float Bar(woInfo woi)
	{
		return woi.UI.InfoBox.transform.Find("ProgressHP").GetComponent<UIProgressBar>().value;
	}

	int Atacks()
	{
		// Counts every world Atack received so far; comparing counts before and after shows
		// whether a repeat went out.
		return Server.Received.FindAll(r => r.Role == "world" && r.Pid == "Atack").Count;
	}

	[Fact]
	public void AnAttackKeyOrClickSendsAtackAndTheAnswerPlaysTheAttackShowsTheHitAndBreaksTheBarrel()
	{
		EnterArmed();
		woInfo me = Spawner.getWO(1), rival = Spawner.getWO(2), barrel = Spawner.getWO(13);
		Point(rival.transform);
		Input.SetKey(KeyCode.Q, true);
		// Q while pointing at object 2 sends target 2 and attack 2; the left click further down
		// sends attack 1 instead.
		Assert.Equal(new ArrayList { 2, 2 }, Sent("world", "Atack").Values);
		// The -60 hit leaves the rival's bar at 0.4, so the bar shows the remaining fraction of
		// full health.
		Assert.True(Run(() => rival.BTS.texts.Count > 0 && Bar(rival) == 0.4f));
		Assert.Equal(("-60", Color.red), rival.BTS.texts[0]);
		Assert.True(Played(me.Anim, "kick_front"));
		// The kick is busy for 1.5 s: holding Q, then letting it go, sends nothing more meanwhile.
		Run(() => false, 20);
		// The snapshot is taken 20 frames in, so the first send is counted; the next 60 frames,
		// holding Q and then releasing it, must add none while the kick is busy.
		int sent = Atacks();
		Run(() => false, 20);
		Input.SetKey(KeyCode.Q, false);
		Run(() => false, 20);
		Assert.Equal(sent, Atacks());

		Point(barrel.transform);
		Click();
		// The barrel shows 40 after the same -60 hit, before the server's reply drives it to 0.
		Assert.True(Run(() => barrel.DOC.Zdrowie == 40));
		Assert.Equal(new ArrayList { 13, 1 }, Server.Received.FindLast(r => r.Pid == "Atack").Values);
		Assert.Equal(("-60", Color.red), barrel.BTS.texts[0]);
		Server.PushReplies("world", "RivalBreaksBarrel");
		Assert.True(Run(() => barrel.DOC.Zdrowie == 0));
		// A broken barrel drops to layer 0, out of the pointer's layer 8, and spawns the debris
		// set up in EnterArmed.
		Assert.Equal(0, barrel.Avatar.gameObject.layer);
		Assert.NotNull(GameObject.Find("Debris(Clone)"));
		Assert.True(Played(rival.Anim, "kick_front"));
		Assert.True(Run(() => Played(rival.Anim, "cheer")));
	}

	[Fact]
	public void APickedBottleGoesIntoTheHandAndIsThrownAndATauntPlaysOnTheAvatar()
	{
		EnterArmed();
		woInfo me = Spawner.getWO(1);
		Point(World.WO(10));
		Click();
		// Clicking a world item sends Drag with its id and 0; once in hand, the item leaves the
		// world and the HUD shows its sprite and count.
		Assert.Equal(new ArrayList { 10, 0 }, Sent("world", "Drag").Values);
		Assert.True(Run(() => me.AV.inHand_R != null));
		Assert.Equal("Bottle", me.AV.inHand_R.name);
		Assert.False(Spawner.existWO(10));
		UISprite weapon = Hud<UISprite>("DragBron");
		Assert.True(Run(() => weapon.spriteName == "DragBronBottle"));
		Assert.True(weapon.gameObject.activeSelf);
		Assert.Equal("1", Hud<UILabel>("DragBron/Val").text);

		// The hand position is captured first because the thrown bottle, spawned as object 30,
		// must start exactly there before flying to 36, 1, 44.
		Vector3 hand = me.AV.inHand_R.position;
		Point(World.WO(3));
		Click();
		Assert.True(Run(() => Spawner.existWO(30)));
		Transform bottle = World.WO(30);
		Assert.Equal(hand, bottle.position);
		Assert.True(Played(me.Anim, "Throw2Hands"));
		Assert.True(Run(() => me.AV.inHand_R == null && !weapon.gameObject.activeSelf));
		Assert.True(Run(() => Vector3.Distance(bottle.position, new Vector3(36, 1, 44)) < 0.01f));

		Press(KeyCode.Z);
		Assert.Equal(new ArrayList { 1 }, Sent("world", "Taunt").Values);
		Assert.True(Run(() => Played(me.Anim, "Taunt1")));
	}

	[Fact]
	public void AHandWithoutItsAnchorKeepsNoBottleAndARespawnWearsTheSameCap()
	{
		EnterArmed();
		woInfo me = Spawner.getWO(1);
		// Without the InHand anchor, the pick still removes object 10 from the world, but nothing
		// is parented to the hand.
		Object.DestroyImmediate(me.AV.Hand_R.Find("InHand").gameObject);
		Point(World.WO(10));
		Click();
		Assert.True(Run(() => !Spawner.existWO(10)));
		Assert.Null(me.AV.inHand_R);
		Assert.Equal(0, me.AV.Hand_R.childCount);

		// The cap the avatar wears comes back with it, not beside a hidden copy; a mask no bundle holds is left off.
		Server.PushReplies("world", "Windows Respawn");
		// After the respawn reply the avatar stands at 18, 0, 18 and Head holds one active child,
		// the cap it wore.
		Assert.True(Run(() => me.transform.position.Equals(new Vector3(18, 0, 18))));
		Assert.Equal(1, me.AV.Head.childCount);
		Assert.True(me.AV.Head.GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void BoostersHealthPassivesAndTheRedFlareReachTheHud()
	{
		EnterArmed();
		woInfo me = Spawner.getWO(1);
		// Alpha3 sends Dopalacze 3; the reply raises HP to 0.8 on both the HUD bar and the
		// over-head box and leaves 2 boosters.
		Press(KeyCode.Alpha3);
		Assert.Equal(new ArrayList { 3 }, Sent("world", "Dopalacze").Values);
		Assert.True(Run(() => Hud<UIProgressBar>("ProgressHP").value == 0.8f));
		Assert.Equal(0.8f, Bar(me));
		Assert.Equal("2", Hud<UILabel>("DopZdrowie/Val").text);
		SimpleTimer booster = Hud<SimpleTimer>("DopZdrowie/Progress");
		Assert.Equal(30f, booster.CzasTrwania);
		// Duration is 30 s, with 19 to 20 s on the clock; a range is used because frames pass
		// before the check.
		Assert.InRange(booster.Czas, 19f, 20f);
		Assert.Equal("3", Hud<UILabel>("Spray/Val").text);
		Assert.Equal("1 / 5", Hud<UILabel>("RedFlare/Val").text);

		// Alpha5 sends UseItem RedFlare; the flare appears in the hand and then leaves it, the
		// count falls from 1/5 to 0/5, and the reward floats over the avatar.
		Press(KeyCode.Alpha5);
		Assert.Equal(new ArrayList { "RedFlare" }, Sent("world", "UseItem").Values);
		Assert.True(Run(() => me.AV.inHand_R != null && me.AV.inHand_R.name == "RedFlare"));
		Assert.True(Run(() => me.AV.inHand_R == null && me.UI.AvatarInfo.list.Count > 0));
		Assert.Equal("0 / 5", Hud<UILabel>("RedFlare/Val").text);
		Assert.Equal("+1 {RedFlare}", me.UI.AvatarInfo.list[0].text);

		Server.PushReplies("world", "PassiveReady");
		SimpleTimer passive = Hud<SimpleTimer>("Passive1/BW"), respawn = Hud<SimpleTimer>("Passive1/Show");
		Assert.True(Run(() => passive.CzasTrwania == 8f));
		Assert.Equal(6f, respawn.CzasTrwania);
		// After PassiveReady both timers run, 8 s and 6 s, so neither reports available.
		Assert.False(passive.isAvailable() || respawn.isAvailable());
	}

	[Fact]
	public void TheBoxOverAnAvatarShowsNickSideAndHealthAndTheSayEmoteAndRewardsFloatOverIt()
	{
		// Enters without EnterArmed, since only the over-head box and its floating lists are
		// checked.
		World.Lobby(EnterLobby);
		World.Enter();
		UltrasInfo mine = Spawner.getWO(1).UI, rival = Spawner.getWO(2).UI;
		Transform box = rival.InfoBox.transform;
		Assert.True(box.gameObject.activeSelf);
		Assert.Equal("rival", box.Find("LabelName").GetComponent<UILabel>().text);
		Assert.Equal("Sailors", box.Find("LabelName2").GetComponent<UILabel>().text);
		Assert.Equal("club13", box.Find("Flag").GetComponent<UISprite>().spriteName);
		Assert.Equal(1f, box.Find("ProgressHP").GetComponent<UIProgressBar>().value);
		// The rival's bar is red and the own bar green; the own name label is hidden.
		Assert.Equal(Color.red, box.Find("ProgressHP").GetComponent<UISprite>().color);
		Assert.Equal(Color.green, mine.InfoBox.transform.Find("ProgressHP").GetComponent<UISprite>().color);
		Assert.True(Run(() => !mine.InfoBox.transform.Find("LabelName").gameObject.activeSelf));

		UIInput say = Hud<UIInput>("WinSay");
		Press(KeyCode.Return);
		say.value = "over here";
		Press(KeyCode.Return);
		Assert.True(Run(() => mine.Say.list.Count == 1));
		Assert.Equal("over here", mine.Say.list[0].text);

		// Rewards puts the Smile emote on the rival's box and floats +50 EXP over the own avatar.
		Server.PushReplies("world", "Rewards");
		Transform emote = box.Find("Emote");
		Assert.True(Run(() => emote.gameObject.activeSelf));
		Assert.Equal("Smile", emote.GetComponent<UITexture>().mainTexture.name);
		Assert.Equal("+50 EXP", mine.AvatarInfo.list[0].text);
	}
}
