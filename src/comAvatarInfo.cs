/*
 * Adds a floating line above a known avatar; the text and colour are chosen by the info key in
 * D[1], and the value comes from D[2]. Most keys show "+" and the value, then a suffix such as
 * EXP, WQ, QE or a braced name like {Kasa}, each in its own colour. The braced names stay in the
 * text exactly as written here. An unknown avatar ID, or a key that matches no branch, shows
 * nothing.
 */
using Mad;
using System.Collections;
using UnityEngine;
 
public class comAvatarInfo : COM
{
	
	public comAvatarInfo()
	{
	}
	
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		int avatarID = (int)D[0];
		string info = (string)D[1];
		string value = (string)D[2];
		woInfo avatar = Spawner.getWO(avatarID);

		if (avatar == null) {
			return;
		}

		// The keys are checked in two separate if-chains, but no key appears in both, so at most
		// one line is added per message.
		if (info == "EXP") {
			Color Kolor = new Color32(23, 119, 230, 255);
			avatar.UI.AvatarInfo.Add("+" + value + " EXP", Kolor, 0);
		} else if (info == "KASA") {
			avatar.UI.AvatarInfo.Add("+" + value + " {Kasa}", Color.red, 0);
		} else if (info == "TOKENY") {
			Color Kolor = new Color32(97, 142, 188, 255);
			avatar.UI.AvatarInfo.Add("+" + value + " {Tokeny}", Kolor, 0);
		}

		if (info == "GOLD") {
			Color Kolor = new Color32(212, 175, 55, 255);
			avatar.UI.AvatarInfo.Add("+" + value + " {Gold}", Kolor, 0);
		} else if (info == "SAY") {
			// SAY text is translated by the connection and goes to the speech list instead of the
			// info list.
			value = UltraConnection.getInstance().Translate(value);
			avatar.UI.Say.Add(value, Color.white, 0);
		} else if (info == "SojEXP") {
			avatar.UI.AvatarInfo.Add("+" + value + " AEXP", Color.blue, 0);
		} else if (info == "ZDROWIE") {
			avatar.UI.AvatarInfo.Add("+" + value + " {Zdrowie}", Color.green, 0);
		} else if (info == "SPRAY") {
			avatar.UI.AvatarInfo.Add("+" + value + " {Spray}", Color.red, 0);
		} else if (info == "RED_FLARE") {
			avatar.UI.AvatarInfo.Add("+" + value + " {RedFlare}", Color.red, 0);
		} else if (info == "STEROIDS") {
			// STEROIDS puts the value inside braces and DOPALACZE shows the value alone, neither
			// with a plus sign. EMOTE hands the value to Emote.
			avatar.UI.AvatarInfo.Add("{" + value + "}", Color.red, 0);
		} else if (info == "DOPALACZE") {
			avatar.UI.AvatarInfo.Add(value, Color.white, 0);
		} else if (info == "WQ") {
			Color Kolor = new Color32(158, 132, 71, 255);
			avatar.UI.AvatarInfo.Add("+" + value + " WQ", Kolor, 0);
		} else if (info == "QE") {
			Color Kolor = new Color32(255, 255, 255, 255);
			avatar.UI.AvatarInfo.Add("+" + value + " QE", Kolor, 0);
		} else if (info == "TR") {
			Color Kolor = new Color32(158, 132, 71, 255);
			avatar.UI.AvatarInfo.Add("+" + value + "{Trophy}", Kolor, 0);
		} else
		if (info == "EMOTE") {
			avatar.UI.Emote(value);
		} else
		if (info == "PKT") {
			Color Kolor = new Color32(49, 140, 246, 255);
			// PKT shows only "+" and the value, with no suffix.
			avatar.UI.AvatarInfo.Add("+" + value, Kolor, 0);
		}
	}
}
