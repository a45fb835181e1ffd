using Mad;
using System.Collections;
using UnityEngine;
 
public class comAvatarInfo : COM
{
	
	public comAvatarInfo()
	{
	}
	
	/// <summary>
	/// The message is avatar ID, info key and value. Unknown avatars and unknown keys are ignored.
	/// </summary>
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		int attakerID = (int)D[0];
		string info = (string)D[1];
		string value = (string)D[2];
		woInfo Attaker = Spawner.getWO(attakerID);

		if (Attaker == null) {
			return;
		}

		// EXP, KASA and TOKENY form one chain and the other keys a second one. A key matches at
		// most one branch either way.
		if (info == "EXP") {
			Color Kolor = new Color32(23, 119, 230, 255);
			Attaker.UI.AvatarInfo.Add("+" + value.ToString() + " EXP", Kolor, 0);
		} else if (info == "KASA") {
			Attaker.UI.AvatarInfo.Add("+" + value.ToString() + " {Kasa}", Color.red, 0);
		} else if (info == "TOKENY") {
			Color Kolor = new Color32(97, 142, 188, 255);
			Attaker.UI.AvatarInfo.Add("+" + value.ToString() + " {Tokeny}", Kolor, 0);
		}

		if (info == "GOLD") {
			Color Kolor = new Color32(212, 175, 55, 255);
			Attaker.UI.AvatarInfo.Add("+" + value.ToString() + " {Gold}", Kolor, 0);
		} else if (info == "SAY") {
			value = UltraConnection.getInstance().Translate(value);
			Attaker.UI.Say.Add(value, Color.white, 0);
		} else if (info == "SojEXP") {
			Attaker.UI.AvatarInfo.Add("+" + value.ToString() + " AEXP", Color.blue, 0);
		} else if (info == "ZDROWIE") {
			Attaker.UI.AvatarInfo.Add("+" + value.ToString() + " {Zdrowie}", Color.green, 0);
		} else if (info == "SPRAY") {
			Attaker.UI.AvatarInfo.Add("+" + value.ToString() + " {Spray}", Color.red, 0);
		} else if (info == "RED_FLARE") {
			Attaker.UI.AvatarInfo.Add("+" + value.ToString() + " {RedFlare}", Color.red, 0);
		} else if (info == "STEROIDS") {
			// STEROIDS shows only the braced value. DOPALACZE shows the raw value with no plus
			// sign.
			Attaker.UI.AvatarInfo.Add("{" + value + "}", Color.red, 0);
		} else if (info == "DOPALACZE") {
			Attaker.UI.AvatarInfo.Add(value, Color.white, 0);
		} else if (info == "WQ") {
			Color Kolor = new Color32(158, 132, 71, 255);
			Attaker.UI.AvatarInfo.Add("+" + value.ToString() + " WQ", Kolor, 0);
		} else if (info == "QE") {
			Color Kolor = new Color32(255, 255, 255, 255);
			Attaker.UI.AvatarInfo.Add("+" + value.ToString() + " QE", Kolor, 0);
		} else if (info == "TR") {
			Color Kolor = new Color32(158, 132, 71, 255);
			Attaker.UI.AvatarInfo.Add("+" + value.ToString() + "{Trophy}", Kolor, 0);
		} else
		if (info == "EMOTE") {
			// EMOTE plays an emote and adds no floating text.
			Attaker.UI.Emote(value);
		} else
		if (info == "PKT") {
			Color Kolor = new Color32(49, 140, 246, 255);
			Attaker.UI.AvatarInfo.Add("+" + value.ToString(), Kolor, 0);
		}
	}
}
