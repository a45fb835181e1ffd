/*
 * Shows a level-up window. Open hides every reward transform, then writes the new level into
 * LvlText by replacing {LVL} in the localized template. It then activates the one child whose name
 * matches the reward type in Rewardy[0] and fills its labels or sprite from the entries that
 * follow. A type that matches no branch leaves every reward hidden.
 */
using UnityEngine;
using System.Collections;

public class winExpUpdated : WIN
{
	public Transform[] Rewards;

	public override void Open(ArrayList Da)
	{
		// All rewards are hidden first, so a reward from an earlier opening does not stay visible.
		for (int i = 0; i < Rewards.Length; i++)
		{
			Transform aRew = Rewards[i];
			aRew.gameObject.SetActive(false);
		}

		// Da[2] is [level, reward], where reward is [type, values...] and the number and kind of
		// values depend on the type.
		ArrayList DATA = (ArrayList)Da[2];
		int LVL = (int)DATA[0];
		ArrayList Rewardy = (ArrayList)DATA[1];

		string Napis = (string)UC.LNG["GratulacjeExpNextLvl"];
		Transform LvlText = transform.Find("LvlText");
		LvlText.GetComponent<UILabel>().text = Napis.Replace("{LVL}", LVL.ToString());

		if ((string)Rewardy[0] == "ActivateAttack")
		{
			int AttackNr = (int)Rewardy[1];
			Transform AttackTr = transform.Find("ActivateAttack");
			STT(AttackTr, "Nazwa", "{lng_Attack" + AttackNr + "}");
			Transform Img = AttackTr.Find("Img");
			Transform ok = Img.Find("on");
			UISprite Sprite = ok.GetComponent<UISprite>();
			// Example: an AttackNr of 3 selects the sprite "Atak3".
			Sprite.spriteName = "Atak" + AttackNr;
			AttackTr.gameObject.SetActive(true);
		}
		if ((string)Rewardy[0] == "Kasa")
		{
			int Wartosc = (int)Rewardy[1];
			Transform Tr = transform.Find("Kasa");
			Tr.GetComponent<UILabel>().text = Wartosc.ToString("N0") + " {Kasa}";
			Tr.gameObject.SetActive(true);
		}
		if ((string)Rewardy[0] == "Tokeny")
		{
			int Wartosc = (int)Rewardy[1];
			Transform Tr = transform.Find("Tokeny");
			Tr.GetComponent<UILabel>().text = Wartosc.ToString("N0") + " {Tokeny}";
			Tr.gameObject.SetActive(true);
		}
		if ((string)Rewardy[0] == "Dopalacze")
		{
			Transform Tr = transform.Find("Dopalacze");
			// For this type, Rewardy[1] is a string appended to "Shop" to name the sprite, and
			// Rewardy[2] is the count shown in Val.
			string NrDopalacz = (string)Rewardy[1];
			int ILE = (int)Rewardy[2];
			Tr.Find("Dop").GetComponent<UISprite>().spriteName = "Shop" + NrDopalacz;
			Tr.Find("Dop").Find("Val").GetComponent<UILabel>().text = ILE.ToString();
			Tr.gameObject.SetActive(true);
		}

		if ((string)Rewardy[0] == "Avatar")
		{
			string NrDopalacz = (string)Rewardy[1];
			Transform Tr = transform.Find("Avatar");
			Tr.Find("av").GetComponent<UISprite>().spriteName = "Avatar" + NrDopalacz;
			Tr.gameObject.SetActive(true);
		}

		// The three Premium variants share one layout: a day count formatted with N0, followed by
		// "{lng_Days}".
		if ((string)Rewardy[0] == "Premium")
		{
			int ILE = (int)Rewardy[1];
			Transform Tr = transform.Find("Premium");
			Tr.Find("Val").GetComponent<UILabel>().text = ILE.ToString("N0") + " {lng_Days}";
			Tr.gameObject.SetActive(true);
		}

		if ((string)Rewardy[0] == "PremiumKasa")
		{
			int ILE = (int)Rewardy[1];
			Transform Tr = transform.Find("PremiumKasa");
			Tr.Find("Val").GetComponent<UILabel>().text = ILE.ToString("N0") + " {lng_Days}";
			Tr.gameObject.SetActive(true);
		}

		if ((string)Rewardy[0] == "PremiumPD")
		{
			int ILE = (int)Rewardy[1];
			Transform Tr = transform.Find("PremiumPD");
			Tr.Find("Val").GetComponent<UILabel>().text = ILE.ToString("N0") + " {lng_Days}";
			Tr.gameObject.SetActive(true);
		}
	}
}
