/*
 * Drives the avatar editor and the emote windows, in the lobby and in a world, against
 * StandInServer, which comes from the server assembly through the extern alias. Each test enters
 * the lobby and builds the window objects the handlers look up. Scene.Window and Scene.Add take
 * paths written as "Name:Component,Component". The test then sets the inspector fields by hand and
 * calls the click handlers directly. It checks labels, material colours, slot textures and the
 * packets in Server.Received; Packet finds a packet by the start of its text.
 */
extern alias server;
using System.Linq;
using server::GameServer;
using UnityEngine;
using Xunit;

/// <summary>The avatar editor, emotes.</summary>
public class AvatarTests : GameTest
{
	/// <summary>The first packet whose text ("lobby Windows [Avatar, ChangeColor, ...]") starts so; null if none came.</summary>
	internal static string Packet(StandInServer server, string start)
	{
		// The search is the condition given to Run, and the lambda keeps the match in found, so
		// the packet returned is the one the wait found.
		Received found = null;
		Run(() => (found = server.Received.Find(r => r.ToString().StartsWith(start))) != null);
		// Giving null rather than throwing lets the caller's Assert.Equal fail with the expected
		// text beside it.
		return found == null ? null : found.ToString();
	}

	/// <summary>In the lobby with the avatar editor, the shop camera and the class Hool's model (one material per outfit, colours by RGB mask).</summary>
	winAvatar AvatarEditor()
	{
		EnterLobby();
		// Each path is built below the window, with the components named after the colon added to
		// the last part.
		winAvatar win = Scene.Window<winAvatar>("Preview:UILabel", "Info/LVL:UILabel", "Info/Wymagania:UILabel", "Info/Name:UILabel",
			"Info/Desc:UILabel", "Info/btSwitch/Label:UILabel", "Info/btBuy/Label:UILabel", "Info/btSell/Label:UILabel", "TorsSkins/LeftArrow",
			"TorsSkins/RightArrow", "TorsSkins/btBuy/Label:UILabel", "TorsSkins/btSwitch", "TorsSkins/Nazwa:UILabel",
			"Scroll:UIScrollView/Grid:UIGrid", "ItemPrefab/bt", "ItemPrefab/img:UITexture", "Filtr:UIInput", "SkinCounter:UILabel");
		// ColorPicker1 to ColorPicker4 each get a uiColorPicker Swatch child; they match the four
		// colours BT_CHANGE_COLOR sends.
		for (int i = 1; i <= 4; i++)
			Scene.Add(win.transform, "ColorPicker" + i + ":UISprite,uiColorPicker/Swatch:UISprite");
		// These inspector fields are set from the children built above; the editor's handlers read
		// them.
		win.Scroll = win.transform.Find("Scroll");
		win.Grid = win.Scroll.Find("Grid");
		win.ItemPrefab = win.transform.Find("ItemPrefab");
		win.Filtr = win.transform.Find("Filtr").GetComponent<UIInput>();
		win.SkinCounter = win.transform.Find("SkinCounter").GetComponent<UILabel>();
		// The editor shows its model through a ShopCamera below the ShopPlayerView root, so the
		// camera is made before the editor opens.
		Scene.Add(Scene.Root("ShopPlayerView"), "ShopCamera:Camera");

		// The pools are static: an earlier test's models are gone with its scene.
		AssetsCtrl.Clear();
		// The model AssetsCtrl hands out for the class Hool gets an Animator, a
		// SkinnedMeshRenderer with two materials and the colour controllers, all before the editor
		// opens.
		GameObject model = AssetsCtrl.get("hool", "Hool");
		model.AddComponent<Animator>();
		model.AddComponent<SkinnedMeshRenderer>().materials = new[] { new Material(), new Material() };
		AvatarColorCtrl colors = model.AddComponent<AvatarColorCtrl>();
		colors.SkinnedMesh = model.transform;
		// Empty texture and mask arrays, with both material numbers 0, leave only the material
		// colours for the tests to check.
		colors.Textures1 = colors.RGBMask1 = colors.Textures2 = colors.RGBMask2 = new Texture[0];
		colors.MaterialNrColor3 = colors.MaterialNrColor4 = 0;
		model.AddComponent<RgbMaskCtrl>();

		// The editor is opened through the same GUIWindowsCtrl handler its lobby button calls.
		GUIWindowsCtrl.Instance.OnClickWinAvatar();
		Assert.True(Run(() => win.gameObject.activeSelf), "the avatar editor did not open");
		return win;
	}

	[Fact]
	public void PickingAColourRecoloursTheAvatarAndTheChosenColoursAreSent()
	{
		winAvatar win = AvatarEditor();
		Material body = GameObject.Find("PlayerShop").GetComponent<SkinnedMeshRenderer>().material;
		Transform info = win.transform.Find("Info");

		// Each grid row's first child is named "bt" plus the class, in the server's order: Hool,
		// Punk, Boss.
		Assert.Equal(new[] { "btHool", "btPunk", "btBoss" }, win.Grid.Cast<Transform>().Select(t => t.GetChild(0).name));
		Assert.Equal("AvatarPunk", win.Grid.GetChild(1).Find("img").GetComponent<UITexture>().mainTexture.name);
		Assert.Equal("Strength 10, stamina 10\n", info.Find("Desc").GetComponent<UILabel>().text);
		// The first of the three skins is shown.
		Assert.Equal("1 / 3", win.SkinCounter.text);
		// CC3C3C is 204, 60, 60: the first default colour is set both on the material's _Color1
		// and on the first picker's sprite.
		Assert.Equal((Color)new Color32(0xCC, 0x3C, 0x3C, 255), body.GetColor("_Color1"));
		Assert.Equal((Color)new Color32(0xCC, 0x3C, 0x3C, 255), win.transform.Find("ColorPicker1").GetComponent<UISprite>().color);
		// The default skin keeps the fourth colour: its picker is hidden and the avatar stays white there.
		Assert.False(win.transform.Find("ColorPicker4").gameObject.activeSelf);
		Assert.Equal(Color.white, body.GetColor("_Color4"));

		// A pick is made as NGUI makes it: the swatch gets its colour and becomes the hovered
		// object, and BT_COLOR reads the colour from it.
		Transform swatch = win.transform.Find("ColorPicker2/Swatch");
		swatch.GetComponent<UISprite>().color = new Color32(255, 128, 0, 255);
		UICamera.hoveredObject = swatch.gameObject;
		swatch.parent.GetComponent<uiColorPicker>().BT_COLOR();
		Assert.Equal((Color)new Color32(255, 128, 0, 255), body.GetColor("_Color2"));
		// The picker's own sprite takes the swatch colour as well.
		Assert.Equal(swatch.GetComponent<UISprite>().color, swatch.parent.GetComponent<UISprite>().color);

		win.BT_CHANGE_COLOR();
		// Colours go out as hex RGB in picker order: 255, 128, 0 becomes FF8000 in second place,
		// and the untouched first colour stays CC3C3C. The fourth is sent even though its picker
		// is hidden.
		Assert.Equal("lobby Windows [Avatar, ChangeColor, CC3C3C, FF8000, 50B069, FFD700]", Packet(Server, "lobby Windows [Avatar, ChangeColor"));
	}

	[Fact]
	public void TheSkinFilterFindsASkinByItsTranslatedName()
	{
		winAvatar win = AvatarEditor();
		// UpdateNav applies the filter at once, without waiting for an input event; "forest"
		// matches the translated name "Forest pattern".
		win.Filtr.value = "forest";
		win.UpdateNav();

		Assert.Equal("1 / 1", win.SkinCounter.text);
		Assert.Equal("Forest pattern", win.transform.Find("TorsSkins/Nazwa").GetComponent<UILabel>().text);
		win.BT_BUY_TORS_SKIN();
		// The purchase names the class and the skin's key, Camo, not the translated name the
		// filter matched.
		Assert.Equal("lobby Windows [Avatar, BuySkin1, Hool, Camo]", Packet(Server, "lobby Windows [Avatar, BuySkin1"));
	}

	/// <summary>In the lobby with the emotes window (three slots) and the in-world emotes panel (three slots).</summary>
	winEmotes EmotesWindows()
	{
		EnterLobby();
		// The grid holds one Emote prefab, and the window copies it for each emote of the chosen
		// set.
		winEmotes win = Scene.Window<winEmotes>("Sets:UIPopupList", "Next", "Prev", "Scroll:UIScrollView/Grid:UIGrid/Emote:UITexture,uiEmoteDragAndDropItem",
			"Buy/Text:UILabel", "Hint");
		win.PopupSets = win.transform.Find("Sets").GetComponent<UIPopupList>();
		win.btNext = win.transform.Find("Next");
		win.btPrev = win.transform.Find("Prev");
		win.EmotesScroll = win.transform.Find("Scroll").GetComponent<UIScrollView>();
		win.EmotesGrid = win.transform.Find("Scroll/Grid").GetComponent<UIGrid>();
		win.PrefabEmote = win.EmotesGrid.transform.Find("Emote").GetComponent<uiEmoteDragAndDropItem>();
		win.BT_Buy = win.transform.Find("Buy");
		win.BT_Buy_Text = win.BT_Buy.Find("Text").GetComponent<UILabel>();
		win.Hint = win.transform.Find("Hint");
		winEmotesPanel panel = Scene.Window<winEmotesPanel>("TimeCounter:UILabel");
		panel.TimeCounter = panel.transform.Find("TimeCounter").GetComponent<UILabel>();
		for (int i = 1; i <= 3; i++) {
			// The window and the panel each get three slots, numbered 1 to 3 in nrSlot. That
			// number is the slot sent with SetSlot.
			Scene.Add(win.transform, "Slot" + i + ":UITexture,uiEmoteDragContainer").GetComponent<uiEmoteDragContainer>().nrSlot = i;
			Scene.Add(panel.transform, "Slot" + i + ":UITexture,uiEmotesSlot").GetComponent<uiEmotesSlot>().nrSlot = i;
		}
		return win;
	}

	static string[] Shown(Transform window)
	{
		// Every UITexture below the window is read in hierarchy order; "-" stands for one without
		// a texture.
		return window.GetComponentsInChildren<UITexture>().Select(t => t.mainTexture == null ? "-" : t.mainTexture.name).ToArray();
	}

	[Fact]
	public void DraggingAnEmoteIntoASlotSendsTheNewSet()
	{
		winEmotes win = EmotesWindows();
		Scene.Get<GUIGameController>("GUI").ClickEmotes();
		Assert.True(Run(() => win.gameObject.activeSelf), "the emotes window did not open");

		Assert.Equal(new[] { "Fans", "Ultras", "Pyro" }, win.PopupSets.items);
		Assert.Equal("Fans", win.PopupSets.value);
		// The set's four emotes in the grid, then the three slots.
		Assert.Equal(new[] { "Fans_1", "Fans_2", "Fans_3", "Fans_4", "Fans_1", "Fans_3", "Ultras_2" }, Shown(win.transform));
		Assert.False(win.BT_Buy.gameObject.activeSelf);
		Assert.True(win.Hint.gameObject.activeSelf);
		Assert.False(win.btPrev.gameObject.activeSelf);

		// The second grid item is Fans_2, so the drop onto Slot3 sends slot 3, set Fans, emote 2.
		GameObject second = win.EmotesGrid.GetComponentsInChildren<uiEmoteDragAndDropItem>()[1].gameObject;
		win.transform.Find("Slot3").GetComponent<uiEmoteDragContainer>().OnDrop(second);
		Assert.Equal("lobby Windows [Emotes, SetSlot, 3, Fans, 2]", Packet(Server, "lobby Windows [Emotes, SetSlot"));
		// The last texture is Slot3's, and it changes once the server answers the new set.
		Assert.True(Run(() => Shown(win.transform).Last() == "Fans_2"), "the new slot is not shown");
	}

	[Fact]
	public void TheEmotesPanelInAWorldSendsAPressedEmoteOnlyOnceTheCooldownIsOver()
	{
		EmotesWindows();
		winEmotesPanel panel = Scene.Get<winEmotesPanel>("Windows/winEmotesPanel");
		UC.ConnectW(StandInServer.Host, Server.WorldPort, "w1");
		// Entering the world closes every window, so the panel is asked for once the world is loaded.
		Assert.True(Run(() => Application.loadedLevelName == "arena"));
		Scene.Get<GUIGameController>("GUI").ClickEmotes();
		Assert.True(Run(() => panel.gameObject.activeSelf), "the emotes panel did not open");
		// Opening the panel in a world sends its request under the world role, not the lobby's.
		Assert.Equal("world Windows [EmotesPanel]", Packet(Server, "world Windows"));

		// The panel shows the three slots set in the lobby.
		Assert.Equal(new[] { "Fans_1", "Fans_3", "Ultras_2" }, Shown(panel.transform));
		uiEmotesSlot second = panel.transform.Find("Slot2").GetComponent<uiEmotesSlot>();
		// A condition that never holds only makes Run wait. Afterwards the second slot is still
		// cooling down: half transparent, with a countdown in TimeCounter.
		Run(() => false, 2);
		Assert.Equal(0.5f, second.GetComponent<UITexture>().alpha);
		Assert.NotEqual("", panel.TimeCounter.text);
		// This press falls within the cooldown, and the single Emote packet checked at the end
		// shows that it sent nothing.
		second.OnClick();

		// The slot is fully opaque again once the cooldown ends, and only then does a press send
		// the slot number.
		Assert.True(Run(() => second.GetComponent<UITexture>().alpha == 1f), "the cooldown did not end");
		second.OnClick();
		Assert.Equal("world Emote [2]", Packet(Server, "world Emote"));
		Run(() => false, 10);
		// After a further wait there is still exactly one Emote packet, so the press during the
		// cooldown sent nothing and was not queued.
		Assert.Single(Server.Received, r => r.Pid == "Emote");
	}
}
