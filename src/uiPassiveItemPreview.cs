/*
 * Extends the passive item card with a stat list. After each update it removes the old rows, adds
 * a row for each positive stat, then adds a header row for each attack followed by that attack's
 * positive values. It also shows the upgrade button with its price. The click hook is added at
 * most once and reports ItemID to onUpgrade.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class uiPassiveItemPreview : uiPassiveItem
{
	public UILabel uilNazwa;
	public Transform StatsContainer;
	public Transform BaseStatPrefab;
	public Transform HeaderStatPrefab;
	public Transform UpgradeButton;
	public Action<int> onUpgrade;
	private UIButton _uiButton;

	protected override void AfterUpdateItem ()
	{
		// Templates are hidden first so CleanChildrens, which keeps inactive children, spares them
		// while removing the old rows.
		BaseStatPrefab.SetActive (false);
		HeaderStatPrefab.SetActive (false);
		CleanChildrens (StatsContainer, true);

		if(uilNazwa)
			uilNazwa.text = TranslateIT("PassiveItem_"+ItemID);

		var sts = new Dictionary<string, string>();
		if(Sila>0) sts.Add ("Sila", ""+Sila);
		if(Zdrowie>0) sts.Add ("Zdrowie", ""+Zdrowie);
		if(Krytyk>0) sts.Add ("Krytyk", ""+Krytyk+"%");
		if(Blok>0) sts.Add ("Blok", ""+Blok+"%");
		if(Bieg>0) sts.Add ("Bieg", ""+Bieg+"m/s");

		foreach (var st in sts) {
			var go = AddChild(StatsContainer, BaseStatPrefab);
			STT(go, "Name", TranslateIT(st.Key));
			STT(go, "Val", st.Value);
		}

		foreach (var pc in Attacks) {
			sts = new Dictionary<string, string>();
			// Each attack entry holds an id, damage as a float, and stun and respawn as ints. For
			// example, [4, 15f, 0, 500] gives a header from key Attack4 with rows valued 15% and
			// -500ms.
			var idPC = (int)pc [0];
			var dmgPC = (float)pc [1];
			var stunPC = (int)pc [2];
			var respawnPC = (int)pc [3];
			var go = AddChild(StatsContainer, HeaderStatPrefab);
			STT(go, "Name", TranslateIT("Attack"+idPC));

			if(dmgPC>0) sts.Add ("Sila", ""+dmgPC + "%");
			if(stunPC>0) sts.Add ("Oglusza", ""+stunPC + "ms");
			if(respawnPC>0) sts.Add ("Respawn", "-"+respawnPC + "ms");

			foreach (var st in sts) {
				go = AddChild(StatsContainer, BaseStatPrefab);
				STT(go, "Name", TranslateIT(st.Key));
				STT(go, "Val", st.Value);
			}
		}
		UpgradeButton.SetActive (canUpgrade);

		if(UpgradeGold>0) STT(UpgradeButton, "Label", UpgradeGold.ToString("N0") + " {Gold}");
		if(UpgradeTokeny>0) STT(UpgradeButton, "Label", UpgradeTokeny.ToString("N0") + " {Tokeny}");

		// Looked up lazily so that repeated updates do not add the click handler again.
		if(_uiButton == null) {
			Debug.Log ("INIT UpgradeButton");
			_uiButton = UpgradeButton.GetComponent<UIButton>();
			if(_uiButton != null) {
				EventDelegate.Add (_uiButton.onClick, OnButtonClick);
			}
		}
	}

	void OnButtonClick ()
	{
		if(onUpgrade != null)
			onUpgrade(ItemID);
	}
}
