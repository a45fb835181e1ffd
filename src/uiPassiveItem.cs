/*
 * Card for a passive item. Each Set overload fills the item fields and then calls UpdateItem.
 * UpdateItem loads the rarity and level textures, points the icon's AvatarImg at a per-item image,
 * and finally calls AfterUpdateItem so subclasses can draw more.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class uiPassiveItem : uiItem<uiPassiveItem>
{
	public UITexture uitRarity;
	public UITexture uitStar;
	[HideInInspector] public int ItemID;
	[HideInInspector] public int LVL;
	[HideInInspector] public int MaxLVL;
	[HideInInspector] public ItemCategory Category;
	[HideInInspector] public ItemRarity Rarity;
	[HideInInspector] public int Sila;
	[HideInInspector] public int Zdrowie;
	[HideInInspector] public float Krytyk;
	[HideInInspector] public float Blok;
	[HideInInspector] public float Bieg;
	[HideInInspector] public bool canUpgrade;
	[HideInInspector] public int UpgradeGold;
	[HideInInspector] public int UpgradeTokeny;
	[HideInInspector] public List<ArrayList> Attacks = new List<ArrayList>();

	public uiPassiveItem() {}

	void UpdateItem()
	{
		var img = AssetsCtrl.get<Texture2D>("passive_items",Rarity.ToString());
		if(uitRarity != null && img != null) {	uitRarity.mainTexture = img; }


		var ava = Icon.GetComponent<AvatarImg>();
		if(ava == null) { ava = Icon.gameObject.AddComponent<AvatarImg>(); }
		var _src = "https://www.game-assets.example/img/passiveitems/"+ItemID+".png";
		ava.SetUrl(_src);


		// The key joins LVL and MaxLVL, so LVL 2 with MaxLVL 5 gives "s2_5". If no texture is
		// found, the previous one stays.
		img = AssetsCtrl.get<Texture2D>("passive_items","s"+LVL+"_"+MaxLVL);
		if(uitStar != null && img != null) uitStar.mainTexture = img;

		AfterUpdateItem ();
	}


	protected virtual void AfterUpdateItem ()
	{
	}

	/// <summary>
	/// MaxLVL is not touched here, so the level texture uses whatever MaxLVL the card held before.
	/// </summary>
	public void Set(ItemRarity ir, int id, int lvl)
	{
		ItemID = id;
		Rarity = ir;
		LVL = lvl;

		UpdateItem ();
	}

	public void Set (uiPassiveItem i) {

		ItemID = i.ItemID;
		LVL = i.LVL;
		MaxLVL = i.MaxLVL;
		Category = i.Category;
		Rarity = i.Rarity;
		Sila = i.Sila;
		Zdrowie = i.Zdrowie;
		Krytyk = i.Krytyk;
		Blok = i.Blok;
		Bieg = i.Bieg;
		canUpgrade = i.canUpgrade;
		UpgradeGold = i.UpgradeGold;
		UpgradeTokeny = i.UpgradeTokeny;
		// Attacks is assigned by reference, so this card and i share one list.
		Attacks = i.Attacks;

		UpdateItem();
	}
	
	public void Set (ArrayList it) {	
		// it[0] holds the 13 stats in the order read below, and each later element is one attack.
		// The casts unbox, so each value must be boxed as exactly the int, float or bool it is
		// cast to.
		var ps = (ArrayList)it[0];

		ItemID = (int)ps [0];
		LVL = (int)ps [1];
		MaxLVL = (int)ps [2];
		Category = (ItemCategory)(int)ps [3];
		Rarity = (ItemRarity)(int)ps [4];
		Sila = (int)ps [5];
		Zdrowie = (int)ps [6];
		Krytyk = (float)ps [7];
		Blok = (float)ps [8];
		Bieg = (float)ps [9];
		canUpgrade = (bool)ps [10];
		UpgradeGold = (int)ps [11];
		UpgradeTokeny = (int)ps [12];
		
		// Attacks start from a new list, so a card set again neither repeats them nor changes a
		// card that shared the old list.
		Attacks = new List<ArrayList>();
		for (int i = 1; i < it.Count; i++) {
			var ata = (ArrayList)it [i];
			Attacks.Add (ata);	
		}
		UpdateItem();
	}
}
