/*
 * Tests the in-world HUD as it reacts to server pushes. These cover the score panels and greeting,
 * the minimap with its markers and expiry, and sounds on world objects and the sound manager. Each
 * test builds the lobby through World.Lobby, adds any extra scene pieces, then enters the first
 * world. Several checks run for a fixed number of frames with a condition that must never hold, to
 * prove that a late download or an expired timer has no effect.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The score panels, the minimap, the sounds.</summary>
public class WorldHudTests : GameTest
{
	/// <summary>
	/// Reads a label under GUI/BottomGUI; the path must exist or Scene.Get fails.
	/// </summary>
	static string Text(string path)
	{
		return Scene.Get<UILabel>("GUI/BottomGUI/" + path).text;
	}

	[Fact]
	public void TheServersScoresFillTheScorePanelsTheGreetingAndTheDuelButton()
	{
		World.Lobby(EnterLobby);
		Transform bottom = GameObject.Find("GUI").transform.Find("BottomGUI");
		// The score labels are added before World.Enter, so they exist when the scores arrive.
		for (int i = 1; i <= 4; i++)
			Scene.Add(bottom, "WynikSides/NAME" + i + ":UILabel", "WynikSides/PKT" + i + ":UILabel");
		Scene.Add(bottom, "WynikPro/SNAME1:UILabel", "WynikPro/SNAME2:UILabel", "WynikPro/PKT1:UILabel", "WynikPro/PKT2:UILabel",
			"WynikPro/ZEGAR:UILabel", "WynikPro/FLAG1:UITexture", "WynikPro/FLAG2:UITexture");
		World.Enter();

		Server.PushReplies("world", "Scores");
		// This label reading 3 is the sign that the pushed scores have been applied.
		Assert.True(Run(() => Text("BT_T1v1/Val") == "3"));
		// Wynik in mode 3 fills the side panel as WynikSides does; another mode leaves it.
		Assert.True(bottom.Find("WynikSides").gameObject.activeSelf);
		// Three sides fill three rows; the fourth row, with no side, gets empty strings.
		Assert.Equal(new[] { "Red", "6", "Blue", "3", "Green", "1", "", "" },
			new[] { 1, 2, 3, 4 }.SelectMany(i => new[] { Text("WynikSides/NAME" + i), Text("WynikSides/PKT" + i) }));
		Assert.True(bottom.Find("WynikPro").gameObject.activeSelf);
		Assert.Equal(new[] { "Red", "Blue", "6", "3", "[ff0000]02:05[-]" },
			new[] { "SNAME1", "SNAME2", "PKT1", "PKT2", "ZEGAR" }.Select(n => Text("WynikPro/" + n)));
		Assert.EndsWith("/av/blue.png", bottom.Find("WynikPro/FLAG2").GetComponent<AvatarImg>().url);
		// A flag still downloading when the next scores name another is not shown for that one.
		GUIGameController.getInstance().SetWynikPro(125000, "ff0000", "Red", "Blue", 6, 3, "u/101.jpg", "blue.png");
		StandInPlayer.Frame();
		GUIGameController.getInstance().SetWynikPro(125000, "ff0000", "Red", "Blue", 6, 3, "green.png", "blue.png");
		UITexture flag = bottom.Find("WynikPro/FLAG1").GetComponent<UITexture>();
		// The texture stays empty for the whole 300-frame wait, so the result for the replaced
		// address is never put on FLAG1.
		Assert.False(Run(() => flag.mainTexture != null, 300));
		Assert.Equal("cash", Text("Gratulacje"));
		// The duel button shows its wait image and not ImgBW; BT_F1v1 is expected to hide by
		// itself.
		Assert.True(bottom.Find("BT_T1v1").gameObject.activeSelf && bottom.Find("BT_T1v1/ImgWait").gameObject.activeSelf);
		Assert.False(bottom.Find("BT_T1v1/ImgBW").gameObject.activeSelf);
		Assert.True(Run(() => !bottom.Find("BT_F1v1").gameObject.activeSelf));
		// A second greeting three seconds later stays its own five seconds.
		Run(() => false, 180);
		Server.Push("world", "Gratulacje", new System.Collections.ArrayList { "{lng_Login}" });
		Assert.True(Run(() => Text("Gratulacje") != "cash"));
		float shown = Time.time;
		Assert.True(Run(() => !bottom.Find("Gratulacje").gameObject.activeSelf, 400));
		// The five seconds count from the second greeting. If the second greeting comes three
		// seconds after the first, it hides about eight seconds after the first, not five.
		Assert.InRange(Time.time - shown, 4.9f, 5.1f);
	}

	[Fact]
	public void WorldInitSetsUpTheMinimapWhoseMarkersComeMoveAndExpire()
	{
		World.Lobby(EnterLobby);
		// Prefabs are not in the running scene: they wait on an inactive shelf.
		Transform shelf = Scene.Add(Scene.Root("World"), "Prefabs");
		shelf.gameObject.SetActive(false);
		GUIGameController gui = Scene.Get<GUIGameController>("GUI");
		gui.MiniMapPrefab = Scene.Add(shelf, "MiniMapPrefab:NJGMap,MiniMapCtrl");
		gui.MiniMapPrefab.GetComponent<MiniMapCtrl>().MapPrefab = Scene.Add(shelf, "Marker:NJGMapItem,Destroy");
		World.Enter();
		StandInPlayer.Frame();

		// Found as GUI/MiniMap, so the instantiated prefab is expected under that name after the
		// world's init.
		NJGMap map = Scene.Get<NJGMap>("GUI/MiniMap");
		Assert.True(map.setBoundsManually);
		// A size of 100, 30, 100 around centre 50, 0, 50 spans 0 to 100 on x and z.
		Assert.Equal(new Vector3(100, 30, 100), map.customBounds);
		Assert.Equal(new Vector3(50, 0, 50), map.customBoundsCenter);

		// Not the own avatar, nor an ally marker of another alliance.
		Server.PushReplies("world", "MapMarkers");
		Dictionary<int, NJGMapItem> markers = map.GetComponent<MiniMapCtrl>().MapList;
		Assert.True(Run(() => markers.Count == 4));
		Assert.Equal(new[] { 2, 4, 40, 41 }, markers.Keys.OrderBy(k => k));
		Assert.Equal(new Vector3(30, 0, 30), markers[4].transform.position);
		NJGMapItem hq = markers[40];
		// The fields come from the pushed marker: type 7, content HQ, DestroyType 1, DestroyID
		// 555.
		Assert.Equal(new object[] { 7, "HQ", 1, 555 }, new object[] { hq.type, hq.content, hq.DestroyType, hq.DestroyID });
		Assert.Same(map.transform, hq.transform.parent);
		UIMapIcon icon = null;
		// Assigning inside the condition keeps the icon once it appears; icons are made after the
		// markers, not at once.
		Assert.True(Run(() => (icon = map.GetComponentsInChildren<UIMapIcon>().FirstOrDefault(i => i.item == hq)) != null));
		// The icon's address carries the marker's DestroyID 555.
		Assert.EndsWith("/av/s/m555.jpg", icon.ai.url);

		// The 60-frame wait makes marker 2's refresh come later than the others, so it outlives
		// markers 4 and 41 at the expiry check below.
		Run(() => false, 60);
		Server.PushReplies("world", "RivalOnMap");
		Assert.True(Run(() => Vector3.Distance(markers[2].transform.position, new Vector3(60, 0, 60)) < 0.01f));
		// Ten seconds without news take a marker away; the HQ has no time limit.
		Assert.True(Run(() => markers[4] == null && markers[41] == null, 700));
		Assert.True(markers[2] != null && hq != null);
	}

	[Fact]
	public void PlaySoundPlaysTheNamedEffectAtTheObjectAndASpawnedFighterLoopsItsSound()
	{
		World.Lobby(EnterLobby);
		World.Enter();
		// Object 3 gets its looping siren as soon as it spawns.
		AudioSource siren = Spawner.getWO(3).Avatar.GetComponent<AudioSource>();
		Assert.True(siren.isPlaying && siren.loop);
		Assert.Equal("siren", siren.clip.name);
		// A sound still downloading gives way to the next one asked for, and to StopAll.
		SoundCtrl sounds = Spawner.getWO(3).SC;
		sounds.PlayUrl("https://www.gamehost.example/av/u/101.jpg", 10f, 30f);
		sounds.PlayUrl("https://www.gamehost.example/sounds/siren.ogg", 10f, 30f);
		// The first address is a picture, not a sound; whatever it yields must not replace the
		// clip, which keeps its name for 300 frames.
		Assert.False(Run(() => siren.clip.name != "siren", 300));
		sounds.PlayUrl("https://www.gamehost.example/av/u/101.jpg", 10f, 30f);
		sounds.StopAll();
		// StopAll also cancels the pending download, so nothing plays when it completes.
		Assert.False(Run(() => siren.isPlaying, 300));

		Server.PushReplies("world", "Whistle");
		AudioSource sfx = null;
		Assert.True(Run(() => (sfx = SoundsManager.getInstance().GetComponentInChildren<AudioSource>()) != null && sfx.isPlaying));
		Assert.Equal("hit", sfx.clip.name);
		// The x and z match object 2's spawn point asserted in WorldTests, at height 1.8.
		Assert.Equal(new Vector3(44, 1.8f, 40), sfx.transform.position);
	}
}
