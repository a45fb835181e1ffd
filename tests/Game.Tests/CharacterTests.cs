/*
 * Tests the lobby windows for shop, traits, attacks, boosts, passive items, clothes, quick events,
 * rewards and polls against the server the tests run. Win builds a window as a scene holds it and
 * links its inspector fields by reflection; Scene.Window builds the others. A test opens a window
 * through the GUIWindowsCtrl or HUD handler and checks the request with AssertSent. It then waits
 * with Rows for the rows built from the answer and presses buttons by pointing
 * UICamera.hoveredObject at them before calling the handler, since the handlers read the pressed
 * button from there. Server.Push injects packets as if the server had sent them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Shop, progression, items, polls and the quick events.</summary>
public class CharacterTests : GameTest
{
	static GUIWindowsCtrl Windows
	{
		get { return GUIWindowsCtrl.getInstance(); }
	}

	/// <summary>A window under "Windows" built inactive, as a scene holds it (its Awake runs when it first opens),
	/// with the inspector fields named in links ("Field" or "Field=child/path") pointing at its children.</summary>
	static T Win<T>(string links, params string[] children) where T : WIN
	{
		// The window object is named after the type, below the root named Windows, where the open
		// handlers look for it.
		Transform w = Scene.Add(Scene.Root("Windows"), typeof(T).Name);
		Scene.Add(w, children);
		// The object is deactivated before AddComponent because Unity runs Awake at once when a
		// component is added to an active object. Awake would then run before the fields below are
		// linked.
		w.gameObject.SetActive(false);
		T win = w.gameObject.AddComponent<T>();
		// Links are separated by spaces. "Grid" names both the field and the child path;
		// "RowPrefab=Grid/RowPrefab" names the field, then the path. The last part after splitting
		// on '=' is therefore the path in both forms.
		foreach (string link in links.Split(' ')) {
			string[] p = link.Split('=');
			System.Reflection.FieldInfo f = typeof(T).GetField(p[0]);
			Transform t = w.Find(p[p.Length - 1]);
			// A Transform field gets the child itself and a GameObject field gets its object; any
			// other field type gets the child's component of that type. A link naming no public
			// field or no child fails here with a NullReferenceException.
			f.SetValue(win, f.FieldType == typeof(Transform) ? t : f.FieldType == typeof(GameObject) ? t.gameObject : (object)t.GetComponent(f.FieldType));
		}
		return win;
	}

	static UIAtlas Atlas(params string[] sprites)
	{
		// The atlas lists only the given sprite names, so a UISprite using it can take exactly
		// those as spriteName.
		UIAtlas atlas = new GameObject("Atlas").AddComponent<UIAtlas>();
		foreach (string s in sprites)
			atlas.spriteList.Add(new UISpriteData { name = s });
		return atlas;
	}

	static string Text(Transform t, string path)
	{
		return t.Find(path).GetComponent<UILabel>().text;
	}

	static bool Shown(Transform t, string path)
	{
		return t.Find(path).gameObject.activeSelf;
	}

	/// <summary>The active children of a grid or container once the rows an earlier opening left are gone.</summary>
	static List<Transform> Rows(Transform parent, int count)
	{
		List<Transform> rows = null;
		// The list is rebuilt on each try, so the rows returned are those from the try whose count
		// matched.
		Assert.True(Run(() => (rows = parent.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList()).Count == count));
		return rows;
	}

	/// <summary>Points NGUI at a button, as a click on it does.</summary>
	static void Hover(Transform button)
	{
		UICamera.hoveredObject = button.gameObject;
	}

	void AssertSent(params object[] values)
	{
		// Values are compared in order with Equals, so types count as well as numbers: a boxed int
		// 1 does not match a boxed long 1.
		Assert.True(Run(() => Server.Received.Exists(r => r.Role == "lobby" && r.Pid == "Windows" && r.Values.Cast<object>().SequenceEqual(values))),
			"not sent: [" + string.Join(", ", values) + "]");
	}

	/// <summary>Waits for a server button the HUD made from the server's packet, then presses it.</summary>
	void PressServerButton(string grid, string name, System.Action press)
	{
		Transform b = null;
		// Server buttons are looked up under GUI/BottomGUI/grid/name on each try, since the HUD
		// makes them only after the packet arrives.
		Assert.True(Run(() => (b = GameObject.Find("GUI").transform.Find("BottomGUI/" + grid + "/" + name)) != null));
		Hover(b);
		press();
	}

	static winShop Shop()
	{
		// The links are Scroll, Grid=Scroll/Grid and ItemPrefab. The prefab carries every child
		// the shop fills in for an offer row.
		winShop shop = Win<winShop>("Scroll Grid=Scroll/Grid ItemPrefab", "MSG:UILabel", "Tokeny:UILabel", "Scroll:UIScrollView/Grid:UIGrid",
			"ItemPrefab/img:UISprite,ToolTip", "ItemPrefab/Name:UILabel", "ItemPrefab/Desc:UILabel", "ItemPrefab/TimeLeft:UILabel,DayTimeCounter",
			"ItemPrefab/Val:UILabel", "ItemPrefab/Enabled:ToolTip", "ItemPrefab/exp", "ItemPrefab/btBuy/Type:UILabel", "ItemPrefab/Koszt:UILabel", "btDopalacze");
		// The offer image must find its sprite in an atlas.
		shop.ItemPrefab.Find("img").GetComponent<UISprite>().atlas = Atlas("ShopDopAtak");
		DayTimeCounter counter = shop.ItemPrefab.Find("TimeLeft").GetComponent<DayTimeCounter>();
		// The counter writes its time to the transform named in Label, and here that is its own
		// label.
		counter.Label = counter.transform;
		return shop;
	}

	[Fact]
	public void TheRewardPopupsTheServerSendsShowTheRewardsAndTheNewLevel()
	{
		EnterLobby();
		// winNagroda is built inactive through Win, while the other two reward windows come from
		// Scene.Window.
		winNagroda reward = Win<winNagroda>("Grid", "Head:UILabel", "Msg:UILabel", "Grid:UIGrid", "Grid/Kasa/Val:UILabel",
			"Grid/PremiumPD/Val:UILabel", "Grid/Tokeny/Val:UILabel");
		winNagrody rewards = Scene.Window<winNagrody>("MainText:UILabel", "Text:UILabel");
		winExpUpdated level = Scene.Window<winExpUpdated>("LvlText:UILabel", "Kasa:UILabel", "Tokeny:UILabel");
		level.Rewards = new[] { level.transform.Find("Kasa"), level.transform.Find("Tokeny") };
		// The server is asked for its lobby Rewards replies; the level window is waited for, and
		// the reward windows are checked after it.
		Server.PushReplies("lobby", "Rewards");
		Assert.True(Run(() => level.gameObject.activeSelf));

		Assert.Equal("Reward", Text(reward.transform, "Head"));
		// Amounts get a thousands separator, and the {Kasa} currency placeholder is left as it is.
		Assert.Equal("25,000 {Kasa}", Text(reward.transform, "Grid/Kasa/Val"));
		Assert.Equal("3 days", Text(reward.transform, "Grid/PremiumPD/Val"));
		// The token row is hidden.
		Assert.False(Shown(reward.transform, "Grid/Tokeny"));
		Assert.Equal("Place 1 in Cup final", Text(rewards.transform, "MainText"));
		Assert.Equal("5,000 cash", Text(rewards.transform, "Text"));
		Assert.Equal("Level 13 reached", Text(level.transform, "LvlText"));
		Assert.Equal("1,500 {Kasa}", Text(level.transform, "Kasa"));
		Assert.False(Shown(level.transform, "Tokeny"));
	}

	[Fact]
	public void TheShopOpensFromItsButtonShowsTheOffersAndABuyGetsNothingUnpaid()
	{
		EnterLobby();
		winShop shop = Shop();
		Windows.OnClickWinShop();
		AssertSent("Shop");
		// The first opening sends just "Shop"; the four offer rows come from the answer.
		List<Transform> rows = Rows(shop.Grid, 4);

		Assert.Equal("Boosters for your next fights", Text(shop.transform, "MSG"));
		Assert.Equal("50 {Tokeny}", Text(shop.transform, "Tokeny"));
		// A row is named by its position and the offer's id.
		Assert.Equal("1.DopAtak_10", rows[0].name);
		Assert.Equal("ShopDopAtak", rows[0].Find("img").GetComponent<UISprite>().spriteName);
		Assert.Equal("1,500 {Kasa}", Text(rows[0], "Koszt"));
		Assert.Equal("10 min", Text(rows[0], "Val"));
		// A row with no time left to show hides TimeLeft.
		Assert.False(Shown(rows[0], "TimeLeft"));
		Assert.Equal("day", rows[2].Find("TimeLeft").GetComponent<DayTimeCounter>().Day);
		// The third offer's counter starts from a day, 86,400 seconds; the range allows for up to
		// ten seconds to pass before the check.
		Assert.InRange(rows[2].Find("TimeLeft").GetComponent<DayTimeCounter>().TimeLeft, 86390, 86400);

		Hover(rows[0].Find("btBuy"));
		shop.BT_BUY();
		AssertSent("Shop", "Dopalacze", "DopAtak_10");
		// The stand-in takes no payment: the listing comes back, the tokens as they were.
		Assert.True(Run(() => rows[0] == null));
		Assert.Equal("50 {Tokeny}", Text(shop.transform, "Tokeny"));
		// The token count on the HUD matches the shop's.
		Assert.Equal("50 {Tokeny}", Text(GameObject.Find("GUI").transform, "BottomGUI/Tokeny"));
	}

	[Fact]
	public void AnOfferThatNeedsAnAllianceOrALevelHasNoBuyButton()
	{
		EnterLobby();
		winShop shop = Shop();
		// The HUD's add-cash button opens the shop on the PremiumKasa category.
		Scene.Get<GUIGameController>("GUI").BT_AddKasa();
		AssertSent("Shop", "PremiumKasa");
		List<Transform> rows = Rows(shop.Grid, 3);
		Assert.True(Shown(rows[1], "btBuy"));
		Assert.False(Shown(rows[1], "Enabled"));
		Assert.Equal("3.PremiumPD_30", rows[2].name);
		// Here the third offer has no buy button, and its Enabled tooltip is shown in its place.
		Assert.False(Shown(rows[2], "btBuy"));
		Assert.True(Shown(rows[2], "Enabled"));

		Hover(shop.transform.Find("btDopalacze"));
		// BT_KAT switches to the category of the hovered button, btDopalacze.
		shop.BT_KAT();
		AssertSent("Shop", "Dopalacze");
		rows = Rows(shop.Grid, 4);
		Assert.False(Shown(rows[3], "btBuy"));
		// The tooltip names the requirement, here level 20.
		Assert.Equal("{lng_Required}:\nLVL. 20", rows[3].Find("Enabled").GetComponent<ToolTip>().TEXT);
	}

	[Fact]
	public void TheTraitsWindowOpensFromItsButtonAndAnUpgradeBlocksTheButtonsForAMoment()
	{
		EnterLobby();
		// The links give the fields Grid, RowPrefab and Block, and the bonus list's scroll view,
		// grid and row prefab, which live under Bonus and BonusRow.
		winCechy traits = Win<winCechy>("Grid RowPrefab Block BonusStat_Scroll=Bonus BonusStat_Grid=Bonus/Grid BonusStat_RowPrefab=BonusRow",
			"Msg:UILabel", "Grid:UIGrid", "RowPrefab/Nazwa:UILabel", "RowPrefab/Lvl:UILabel", "RowPrefab/Koszt:UILabel", "RowPrefab/Koszt2:UILabel",
			"RowPrefab/btUpgrade:UIButton", "RowPrefab/btUpgrade2:UIButton", "Block", "Bonus:UIScrollView/Grid:UIGrid",
			"BonusRow/Kat:UILabel", "BonusRow/Cecha:UILabel", "BonusRow/Val:UILabel", "BonusRow/Box/Time:UILabel,DayTimeCounter");
		// The bonus row's counter writes to its own label.
		DayTimeCounter counter = traits.BonusStat_RowPrefab.Find("Box/Time").GetComponent<DayTimeCounter>();
		counter.Label = counter.transform;
		Windows.OnClickWinCechy();
		AssertSent("Cechy");
		List<Transform> rows = Rows(traits.Grid, 3);

		Assert.Equal("Spend cash on your traits", Text(traits.transform, "Msg"));
		Assert.Equal("12", Text(rows[0], "Lvl"));
		// The upgrade cost is coloured b22222 in NGUI's colour markup, after the gain.
		Assert.Equal("+1 {Kasa} [b22222]1,200[-]", Text(rows[0], "Koszt"));
		Assert.Equal("[b22222]MAX[-]", Text(rows[1], "Koszt"));
		// A trait at its maximum shows MAX, and its upgrade button is disabled.
		Assert.False(rows[1].Find("btUpgrade").GetComponent<UIButton>().enabled);
		// Buttons are renamed after the trait they upgrade; the third row's Krytyczne button stays
		// enabled even though its second cost shows MAX.
		Assert.True(rows[2].Find("btUpgradeKrytyczne").GetComponent<UIButton>().enabled);
		Assert.Equal("[b22222]MAX[-]", Text(rows[2], "Koszt2"));
		List<Transform> bonuses = Rows(traits.BonusStat_Grid, 2);
		// The first bonus counts down from an hour, 3,600 seconds, while the second has no timer.
		Assert.InRange(bonuses[0].Find("Box/Time").GetComponent<DayTimeCounter>().TimeLeft, 3590, 3600);
		Assert.False(Shown(bonuses[1], "Box/Time"));
		Assert.False(traits.Block.gameObject.activeSelf);

		Hover(rows[0].Find("btUpgradeSila"));
		// BT_UPGRADE reads the trait from the hovered button's name, btUpgradeSila, and sends
		// Sila.
		traits.BT_UPGRADE();
		AssertSent("Cechy", "Sila");
		// After the upgrade, Block is shown and the answer raises the first trait from level 12 to
		// 13.
		Assert.True(Run(() => traits.Block.gameObject.activeSelf));
		Assert.Equal("13", Text(Rows(traits.Grid, 3)[0], "Lvl"));
		float blocked = Time.time;
		Assert.True(Run(() => !traits.Block.gameObject.activeSelf));
		// The block lasts about half a second of game time: 0.5 s, plus or minus 0.05.
		Assert.InRange(Time.time - blocked, 0.45f, 0.55f);
	}

	[Fact]
	public void TheAttacksWindowOffersAnUpgradeOnlyWhereTheServerAllowsIt()
	{
		EnterLobby();
		// The row template sits in the grid.
		winAtaki attacks = Win<winAtaki>("Grid RowPrefab=Grid/RowPrefab", "PKT:UILabel", "Grid:UIGrid/RowPrefab/Nazwa:UILabel", "Grid/RowPrefab/Img:ToolTip/on:UISprite",
			"Grid/RowPrefab/Img/off:UISprite", "Grid/RowPrefab/Progress:UIProgressBar/txt:UILabel", "Grid/RowPrefab/btUpgrade:UIButton/Label:UILabel", "Grid/RowPrefab/btInfo:ToolTip");
		Windows.OnClickWinAtaki();
		AssertSent("Ataki");
		// Five rows come back: three attacks, then the passives, named like Passive1.
		List<Transform> rows = Rows(attacks.Grid, 5);

		Assert.Equal("Attack points: 2", Text(attacks.transform, "PKT"));
		// The progress label shows the attack's progress as "1/2".
		Assert.Equal("1/2", Text(rows[0], "Progress/txt"));
		Assert.Contains("{lng_Oglusza}: 0.5s.", rows[0].Find("btInfo").GetComponent<ToolTip>().TEXT);
		// A button that cannot be pressed is disabled, and its label turns grey.
		Assert.False(rows[1].Find("BT_Atak2").GetComponent<UIButton>().enabled);
		Assert.Equal(Color.grey, rows[1].Find("BT_Atak2/Label").GetComponent<UILabel>().color);
		Assert.False(Shown(rows[2], "Progress"));
		// A locked attack hides its progress, and the requirements go at the end of its image
		// tooltip.
		Assert.EndsWith("{lng_Attack3Requirements}", rows[2].Find("Img").GetComponent<ToolTip>().TEXT);
		Assert.Equal("Passive1", rows[3].name);
		Assert.True(rows[3].Find("BT_Passive1").GetComponent<UIButton>().enabled);
		Assert.False(rows[4].Find("BT_Passive2").GetComponent<UIButton>().enabled);

		Hover(rows[0].Find("BT_Atak1"));
		// The button's name, BT_Atak1, gives the attack that is sent.
		attacks.BT_UPGRADE();
		AssertSent("Ataki", "Atak1");
		// The answer opens the window again, from the same template.
		Assert.True(Run(() => rows[0] == null));
		// The answer rebuilds the rows with the same progress.
		Assert.Equal("1/2", Text(Rows(attacks.Grid, 5)[0], "Progress/txt"));
	}

	[Fact]
	public void TheBoostsWindowShowsTheBonusOfTheBoostPickedAndNoneForABoostWithout()
	{
		EnterLobby();
		winSteroids boosts = Win<winSteroids>("Scroll CechyGrid SteroidsGrid CechaPrefab SterydPrefab", "Scroll:UIScrollView", "CechyGrid:UIGrid",
			"SteroidsGrid:UIGrid", "CechaPrefab/Nazwa:UILabel", "CechaPrefab/Val:UILabel", "SterydPrefab/img:UISprite", "SterydPrefab/off",
			"SterydPrefab/bt", "SterydPrefab/Progress:UIProgressBar", "SteroidInfo/Nazwa:UILabel", "SteroidInfo/Img:UISprite",
			"SteroidInfo/Cecha:UILabel", "SteroidInfo/Val:UILabel");
		UIAtlas atlas = Atlas("Steryd1");
		boosts.SterydPrefab.Find("img").GetComponent<UISprite>().atlas = atlas;
		boosts.transform.Find("SteroidInfo/Img").GetComponent<UISprite>().atlas = atlas;
		// Both the boost image and the info image use an atlas holding only Steryd1.
		Windows.OnClickWinSteroids();
		AssertSent("Steroids");
		List<Transform> rows = Rows(boosts.SteroidsGrid, 4);
		Transform info = boosts.transform.Find("SteroidInfo");
		// On opening, the info panel shows a bonus, +15, before any boost is picked.
		Assert.Equal("+15", Text(info, "Val"));

		Hover(rows[3].Find("btSteryd4"));
		boosts.BT_STEROID_INFO();
		// A boost without a bonus blanks both the trait and the value, leaving no text from the
		// boost shown before.
		Assert.Equal("", Text(info, "Cecha") + Text(info, "Val"));
	}

	[Fact]
	public void PassiveItemsShowTheCategoriesCardsAndPreviewAndSendAnUpgrade()
	{
		EnterLobby();
		// The fields are linked to children with other names: MenuCategory is Menu, UIG is
		// Scroll/Grid, UISV is Scroll, ItemPreview is Preview, CategoryPrefab is Category and
		// ItemPrefab is Item.
		winPassiveItems items = Win<winPassiveItems>("MenuCategory=Menu UIG=Scroll/Grid UISV=Scroll ItemPreview=Preview CategoryPrefab=Category ItemPrefab=Item",
			"Menu", "Category:uiPassiveCategory/Name:UILabel", "Category/Selected", "Scroll:UIScrollView/Grid:UIGrid", "Item:uiPassiveItem/Icon:UITexture",
			"Preview:uiPassiveItemPreview/Icon:UITexture", "Preview/Name:UILabel", "Preview/Stats", "Preview/Upgrade:UIButton/Label:UILabel",
			"BaseStat/Name:UILabel", "BaseStat/Val:UILabel", "HeaderStat/Name:UILabel");
		uiPassiveCategory category = items.CategoryPrefab;
		// The category, item and preview components keep their own inspector fields, and these are
		// linked here by hand.
		category.uilNazwa = category.transform.Find("Name").GetComponent<UILabel>();
		category.Selected = category.transform.Find("Selected");
		items.ItemPrefab.Icon = items.ItemPrefab.transform.Find("Icon").GetComponent<UITexture>();
		uiPassiveItemPreview preview = items.ItemPreview;
		preview.Icon = preview.transform.Find("Icon").GetComponent<UITexture>();
		preview.uilNazwa = preview.transform.Find("Name").GetComponent<UILabel>();
		preview.StatsContainer = preview.transform.Find("Stats");
		preview.UpgradeButton = preview.transform.Find("Upgrade");
		// The stat row prefabs sit on the window, and the preview clones them into StatsContainer.
		preview.BaseStatPrefab = items.transform.Find("BaseStat");
		preview.HeaderStatPrefab = items.transform.Find("HeaderStat");
		Windows.OnClickWinPassiveItems();
		AssertSent("PassiveItems");
		List<Transform> cards = Rows(items.UIG.transform, 3);

		List<Transform> menu = Rows(items.MenuCategory, 4);
		Assert.Equal(new[] { "Offensive", "Defensive", "Skill", "Other" }, menu.Select(m => Text(m, "Name")));
		// Only the first category is marked as selected on opening.
		Assert.Equal(new[] { true, false, false, false }, menu.Select(m => Shown(m, "Selected")));
		uiPassiveItem card = cards[1].GetComponent<uiPassiveItem>();
		Assert.Equal(ItemRarity.Common, card.Rarity);
		// The card's icon is loaded by AvatarImg from a URL built from the item id, here 7.
		Assert.Equal("https://www.game-assets.example/img/passiveitems/7.png", card.Icon.GetComponent<AvatarImg>().url);
		Assert.True(preview.gameObject.activeSelf);
		Assert.Equal("PassiveItem_5", preview.uilNazwa.text);
		// Each stat row reads name, a space, then the value. A header row has no Val child, which
		// leaves "Attack2 " with a trailing space.
		Assert.Equal(new[] { "Sila 15", "Krytyk 2.5%", "Attack2 ", "Sila 25%", "Oglusza 500ms" }, Rows(preview.StatsContainer, 5)
			.Select(s => Text(s, "Name") + " " + (s.Find("Val") != null ? Text(s, "Val") : "")));
		// Before any click, the preview's upgrade button shows a cost of 40 tokens.
		Assert.Equal("40 {Tokeny}", Text(preview.UpgradeButton, "Label"));

		// Clicking the second card moves the preview to item 7 and hides its upgrade button.
		card.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
		Assert.Equal(7, preview.ItemID);
		Assert.False(preview.UpgradeButton.gameObject.activeSelf);
		cards[0].SendMessage("OnClick", SendMessageOptions.RequireReceiver);
		EventDelegate.Execute(preview.UpgradeButton.GetComponent<UIButton>().onClick);
		// The upgrade sends 10 and 5 after the window name; 10 is the first card's item.
		AssertSent("PassiveItems", 10, 5);

		// The stand-in answers the upgrade with the same list; an answer that selects none of its items hides the
		// preview; then another category is picked.
		Assert.True(Run(() => menu[1] == null));
		// The packet holds the category list and an item list with only item 7.
		Server.Push("lobby", "Windows", new ArrayList { "PassiveItems", true, new ArrayList { 10, 0 },
			new ArrayList { new ArrayList { new ArrayList { 7, 1, 3, 10, 10, 5, 20, 0f, 1.5f, 0f, false, 0, 0 } } } });
		Assert.True(Run(() => !preview.gameObject.activeSelf));
		menu = Rows(items.MenuCategory, 4);
		menu[1].SendMessage("OnClick", SendMessageOptions.RequireReceiver);
		// Picking the second category sends 20.
		AssertSent("PassiveItems", 20);
		// The grid is refilled: item 11 comes first, and the old cards are destroyed.
		Assert.True(Run(() => items.UIG.GetChild(0) != null && items.UIG.GetChild(0).GetComponent<uiPassiveItem>().ItemID == 11 && cards[0] == null));
		Assert.True(Shown(Rows(items.MenuCategory, 4)[1], "Selected"));
		// Changing category leaves the preview hidden.
		Assert.False(preview.gameObject.activeSelf);
	}

	[Fact]
	public void TheClothesWindowOffersToPutOnOrTakeOffOnlyWhereAllowed()
	{
		EnterLobby();
		// The player model needs an Animator before the clothes window shows it.
		AssetsCtrl.get("player", "Player").AddComponent<Animator>();
		Camera camera = Scene.Add(Scene.Root("ShopPlayerView"), "ShopCamera:Camera").GetComponent<Camera>();
		// The camera starts disabled, so the check after opening shows that the window turns it
		// on.
		camera.enabled = false;
		winItems clothes = Win<winItems>("Scroll Grid=Scroll/Grid ItemPrefab", "Scroll:UIScrollView/Grid:UIGrid", "ItemPrefab/av:UISprite",
			"ItemPrefab/av_logo:UISprite,ToolTip", "ItemPrefab/Active", "ItemPrefab/btTakeOnOff/Label:UILabel", "ItemPrefab/Name:UILabel");
		UIAtlas atlas = Atlas("TShirtWhite", "TShirtLogoPitBull");
		clothes.ItemPrefab.Find("av").GetComponent<UISprite>().atlas = atlas;
		clothes.ItemPrefab.Find("av_logo").GetComponent<UISprite>().atlas = atlas;
		Windows.OnClickWinItems();
		AssertSent("Items");
		List<Transform> rows = Rows(clothes.Grid, 5);

		Assert.True(camera.enabled);
		Assert.Equal("TShirt_PitBull", Text(rows[0], "Name"));
		Assert.Equal("TShirtWhite", rows[0].Find("av").GetComponent<UISprite>().spriteName);
		// The logo sprite is tinted black.
		Assert.Equal(Color.black, rows[0].Find("av_logo").GetComponent<UISprite>().color);
		Assert.True(Shown(rows[0], "Active"));
		// An item that is worn shows Active and offers no button.
		Assert.False(Shown(rows[0], "btTShirt_PitBull_White"));
		// Each button is named bt plus the item and colour, and its label says TakeOn or TakeOff.
		Assert.Equal("TakeOn", Text(rows[1], "btTShirt_Alpha_Black/Label"));
		Assert.Equal("{lng_TShirt_Alpha}\n{lng_Sila}: +3\n{lng_Blok}: +2\n{lng_Speed}: +0.5\n", rows[1].Find("av_logo").GetComponent<ToolTip>().TEXT);
		Assert.Equal("TakeOff", Text(rows[2], "btCap_Nike_Red/Label"));
		// A row with nothing to put on or take off hides its button.
		Assert.False(Shown(rows[3], "btSpray_Skull_Green"));
		Assert.Equal("TakeOn", Text(rows[4], "btTubtop_Black/Label"));

		Hover(rows[1].Find("btTShirt_Alpha_Black"));
		clothes.BT_TAKE();
		AssertSent("Items", "TShirt_Alpha_Black");
		// The first answer rebuilds the rows, so the fifth row is looked up again before it is
		// pressed.
		Hover(Rows(clothes.Grid, 5)[4].Find("btTubtop_Black"));
		clothes.BT_TAKE();
		AssertSent("Items", "Tubtop_Black");
	}

	[Fact]
	public void AQuickEventsButtonOpensTheEventWithItsRewardsAndTheRewardPopupShowsTheItemCard()
	{
		EnterLobby();
		winQuickEvents events = Win<winQuickEvents>("Container PodzialkaPrefab=Row", "Time:UILabel,DayTimeCounter", "BIG:UISprite", "Desc:UILabel",
			"Progress:UISlider/val:UILabel", "Container", "Row/Val:UILabel", "Row/Kasa:UILabel", "Row/PassiveItem:uiPassiveItem/Icon:UITexture", "Row/Avatar:UITexture");
		// The time counter writes to its own label.
		events.transform.Find("Time").GetComponent<DayTimeCounter>().Label = events.transform.Find("Time");
		uiPassiveItem rowItem = events.PodzialkaPrefab.Find("PassiveItem").GetComponent<uiPassiveItem>();
		rowItem.Icon = rowItem.transform.Find("Icon").GetComponent<UITexture>();
		// The popup's tNagroda field links to Nagroda and its uiPassiveItem field to Item.
		winQuickEventsUpdated popup = Win<winQuickEventsUpdated>("tNagroda=Nagroda uiPassiveItem=Item", "Nagroda:UILabel", "Img:UISprite", "Item:uiPassiveItem/Icon:UITexture");
		popup.uiPassiveItem.Icon = popup.uiPassiveItem.transform.Find("Icon").GetComponent<UITexture>();

		// A WorldInfo entry holds the button's name, a flag, the action OpenRemoteWindow and that
		// action's arguments, here the window to open.
		Server.Push("lobby", "WorldInfo", new ArrayList { new ArrayList { "QuickEvent", false, "OpenRemoteWindow", new ArrayList { "QuickEvents" } } });
		// BT_COM acts on the server button the HUD built as WorldInfo_QuickEvent.
		PressServerButton("WorldInfoGrid/Grid", "WorldInfo_QuickEvent", Scene.Get<GUIGameController>("GUI").BT_COM);
		AssertSent("QuickEvents");
		List<Transform> rows = Rows(events.Container, 5);

		Assert.Equal("QE_Kill", events.transform.Find("BIG").GetComponent<UISprite>().spriteName);
		// The event counts down from two hours, 7,200 seconds.
		Assert.InRange(events.transform.Find("Time").GetComponent<DayTimeCounter>().TimeLeft, 7190, 7200);
		Assert.Equal(new[] { "100", "250", "500", "1,000", "1,500" }, rows.Select(r => Text(r, "Val")));
		Assert.Equal("5,000 {Kasa}", Text(rows[0], "Kasa"));
		// Each threshold row shows only its kind of reward: cash here, a passive item card in the
		// next row and an avatar in the third.
		Assert.False(Shown(rows[0], "PassiveItem"));
		uiPassiveItem reward = rows[1].Find("PassiveItem").GetComponent<uiPassiveItem>();
		Assert.True(reward.gameObject.activeSelf);
		Assert.Equal(ItemRarity.Rare, reward.Rarity);
		Assert.Equal("https://www.game-assets.example/img/passiveitems/12.png", reward.Icon.GetComponent<AvatarImg>().url);
		Assert.True(Shown(rows[2], "Avatar"));
		Assert.False(Shown(rows[2], "Kasa"));
		// An item reward keeps its placeholder text in the Kasa label.
		Assert.Equal("{SpraySkull}", Text(rows[4], "Kasa"));
		Assert.Equal(0.3f, events.transform.Find("Progress").GetComponent<UISlider>().value, 4);
		Assert.Equal("350", Text(events.transform, "Progress/val"));

		Server.Push("lobby", "Windows", new ArrayList { "QuickEventsUpdated", true, new ArrayList { "Kill", "PassiveItem", "12", 20 } });
		Assert.True(Run(() => popup.gameObject.activeSelf));
		Assert.True(popup.uiPassiveItem.gameObject.activeSelf);
		// A passive item reward shows the item card in the popup and hides the text reward.
		Assert.False(popup.tNagroda.gameObject.activeSelf);
		Assert.Equal(12, popup.uiPassiveItem.ItemID);
		// Item 12 is shown as Rare, the same rarity as its card in the event's rows.
		Assert.Equal(ItemRarity.Rare, popup.uiPassiveItem.Rarity);
	}

	winAnkieta OpenPoll()
	{
		EnterLobby();
		winAnkieta poll = Win<winAnkieta>("MenuGrid=Menu MenuRowPrefab=MenuRow Grid RowPrefab=Row", "Msg:UILabel", "Stop:UILabel", "Pytanie:UILabel",
			"Menu:UIGrid", "MenuRow/Label:UILabel", "Grid:UIGrid", "Row/Odpowiedz:UILabel", "Row/Tokeny:UILabel", "Row/Checkbox:UIToggle",
			"Row/Ptaszek:UISprite", "btSend/aid:UILabel", "btSend/oid:UILabel");
		// The poll opens from a Promo entry through the same OpenRemoteWindow action.
		Server.Push("lobby", "Promo", new ArrayList { new ArrayList { "Ankieta", true, "OpenRemoteWindow", new ArrayList { "Ankieta" } } });
		PressServerButton("PromoGrid/Grid", "Promo_Ankieta", Scene.Get<GUIGameController>("GUI").BT_PROMO);
		AssertSent("Ankieta");
		Assert.True(Run(() => poll.gameObject.activeSelf));
		return poll;
	}

	[Fact]
	public void APollOpensFromItsPromoAndAVoteIsSentAndThenNoLongerOffered()
	{
		winAnkieta poll = OpenPoll();
		List<Transform> answers = Rows(poll.Grid, 3);

		Assert.Equal("Next map", Text(poll.transform, "Msg"));
		Assert.Equal("Which map comes next?", Text(poll.transform, "Pytanie"));
		Assert.Equal(new[] { "Next map", "Weekend mode" }, Rows(poll.MenuGrid, 2).Select(m => Text(m, "Label")));
		Assert.Equal(new[] { "Docks", "Arena", "Stadium" }, answers.Select(a => Text(a, "Odpowiedz")));
		Assert.Equal("80 {Tokeny}", Text(answers[1], "Tokeny"));
		// An answer's checkbox is renamed after its answer number, here 2.
		Assert.True(Shown(answers[1], "2"));
		Assert.False(Shown(answers[1], "Ptaszek"));
		Assert.True(Shown(poll.transform, "btSend"));

		UIToggle answer = answers[1].Find("2").GetComponent<UIToggle>();
		// The onChange handler is added by hand, so setting value runs CheckBoxChange as a click
		// would.
		EventDelegate.Add(answer.onChange, poll.CheckBoxChange);
		answer.value = true;
		Hover(poll.transform.Find("btSend"));
		poll.BT_SEND();
		// The vote sends the poll number, 1, and the chosen answer, 2.
		AssertSent("Ankieta", 1, 2);

		Assert.True(Run(() => !poll.transform.Find("btSend").gameObject.activeSelf));
		answers = Rows(poll.Grid, 3);
		Assert.True(Shown(answers[1], "Ptaszek"));
		// The third child of each row is its checkbox, and after the vote every checkbox is
		// hidden.
		Assert.All(answers, a => Assert.False(a.GetChild(2).gameObject.activeSelf));
	}

	[Fact]
	public void AnotherPollOpenedAfterAChoiceInTheFirstSendsNoChoiceOfItsOwn()
	{
		winAnkieta poll = OpenPoll();
		UIToggle answer = Rows(poll.Grid, 3)[1].Find("2").GetComponent<UIToggle>();
		EventDelegate.Add(answer.onChange, poll.CheckBoxChange);
		answer.value = true;
		// The menu's answer for another open poll, 3.
		Server.Push("lobby", "Windows", new ArrayList { "Ankieta", true, new ArrayList { new ArrayList { new ArrayList { 1, "Next map" }, new ArrayList { 3, "Mascot" } },
			new ArrayList { "Mascot", 3, "2024-06-01", "2024-06-30", "Which mascot?", "Lion", "Wolf", "", "", 10, 20, 0, 0, 0, 0, 0, 1 } } });
		// The pushed answer switches the window to poll 3.
		Assert.True(Run(() => Text(poll.transform, "Msg") == "Mascot"));
		Hover(poll.transform.Find("btSend"));
		poll.BT_SEND();
		// Poll 3 sends answer 0, so the answer chosen in poll 1 is not carried over.
		AssertSent("Ankieta", 3, 0);
	}

	[Fact]
	public void AClosedPollFromTheMenuShowsTheWinnerAndTheOwnLosingAnswerAndTakesNoVote()
	{
		winAnkieta poll = OpenPoll();
		Hover(Rows(poll.MenuGrid, 2)[1]);
		poll.BT_MENU();
		// Picking the second menu row requests poll 2 with answer 0.
		AssertSent("Ankieta", 2, 0);
		Assert.True(Run(() => Text(poll.transform, "Msg") == "Weekend mode"));
		List<Transform> answers = Rows(poll.Grid, 4);

		// A closed poll offers no send button and no checkboxes.
		Assert.False(Shown(poll.transform, "btSend"));
		Assert.All(answers, a => Assert.False(a.GetChild(2).gameObject.activeSelf));
		// The winning answer is ticked green and the player's own losing answer red. The other
		// answers are not ticked.
		Assert.Equal(Color.green, answers[0].Find("Ptaszek").GetComponent<UISprite>().color);
		Assert.Equal(Color.red, answers[2].Find("Ptaszek").GetComponent<UISprite>().color);
		Assert.False(Shown(answers[1], "Ptaszek"));
		Assert.False(Shown(answers[3], "Ptaszek"));
	}
}
