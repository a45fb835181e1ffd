/*
 * Fills the mission panels named ZADANIA1, ZADANIA2 and so on from Da[2]. Each panel gets a flag
 * sprite and a progress bar, and each badge gets a lit or _OFF sprite, a progress label and a
 * tooltip key.
 */
using System.Collections;
using UnityEngine;

public class winZadania :WIN {
	public override void Open(ArrayList Da) {
		ArrayList DaMissions = (ArrayList)Da[2];
		for (int i=0,j=DaMissions.Count;i<j;i++) {
			ArrayList mission=(ArrayList) DaMissions[i];
			string middleDesign = (string)mission[0];
			int CountComplete = (int)mission[1];
			int RewardPoints = (int)mission[2];
			ArrayList DaBadges=(ArrayList)mission[3];

			Transform Mis=transform.Find("ZADANIA"+(i+1));
			UISprite Flag=Mis.Find("Flag").GetComponent<UISprite>();
			Flag.spriteName="flag"+middleDesign;

			UIProgressBar Pro=Mis.Find("Progress").GetComponent<UIProgressBar>();
			// One completed mission gives 40/355 ≈ 0.11; eight completed give 355/355 = 1.
			Pro.value=(CountComplete*45f-5f)/355f;

			for (int ii=0,iii=DaBadges.Count;ii<iii;ii++) {
				ArrayList badge=(ArrayList) DaBadges[ii];
				string GrayDesign=(string)badge[0];
				int Required=(int)badge[1];
				UISprite Zad=Mis.Find("Zad"+(ii+1)).GetComponent<UISprite>();
				// Badges up to and including index CountComplete are lit; only that badge shows
				// RewardPoints / Required.
				Zad.spriteName=ii<=CountComplete ? GrayDesign:GrayDesign+"_OFF";
				UILabel ZadC=Mis.Find("ZadC"+(ii+1)).GetComponent<UILabel>();
				string label=CountComplete==ii ? RewardPoints+" / "+Required : string.Empty;
				ZadC.text=label;

				ToolTip tooltipme=Zad.transform.GetComponent<ToolTip>();
				tooltipme.SetText("{lng_Zadanie_"+GrayDesign+"}");

			}
		}
	}
}
