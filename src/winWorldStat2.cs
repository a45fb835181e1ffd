/*
 * Shows two ranked lists side by side, one for players and one for legends, from Da[2] = [type,
 * players, legends]. The row template is active only while Add2Grid builds rows and is hidden
 * afterwards. Repositioning both grids and resetting both scroll views waits for the next Update.
 */
using System.Collections;
using Mad;
using UnityEngine;

public class winWorldStat2 : WIN
{
	public UIScrollView Scroll1;
	public UIScrollView Scroll2;
	public Transform Grid1;
	public Transform Grid2;
	public Transform RowPrefab;
	
	protected bool isAfterUpdateData;

	public override void Open(ArrayList Da) {
		ArrayList list = (ArrayList)Da[2];
		RowPrefab.gameObject.SetActive(true);
		int uid =Me.UID;
		 CleanGrid(Grid1);
		 CleanGrid(Grid2);

		int StatType = (int)list[0];
		ArrayList ArrayPlayers=(ArrayList) list[1];
		ArrayList ArrayLegends=(ArrayList) list[2];
		AddRow(Grid1, ArrayPlayers,uid);
		AddRow(Grid2, ArrayLegends,uid);

		RowPrefab.gameObject.SetActive(false);		
		isAfterUpdateData = true;
	}


	/// <summary>
	/// Each entry is [uid, nick, total, kills, deaths, club, flag, winnings]. Position is the index
	/// plus one, and the Pkt label shows kills/deaths, for example 12/3.
	/// </summary>
	void AddRow(Transform Grid,ArrayList D,int UID) {
		for (int i=0,j=D.Count;i<j;i++) {
			ArrayList da= (ArrayList)D[i];		
			int pUID = (int)da[0];
			string Nick = (string) da[1];
			int Total= (int) da[2];
			int Kille= (int) da[3];
			int Smierc= (int) da[4];
			string ClubTag = (string)da[5];
			string CountryFlag = (string) da[6];
			int  AMOUNTWIN= (int)da[7];
			
			int Pos=i+1;
			
			Transform Row=Add2Grid(Grid,RowPrefab);

			Row.Find("uid").GetComponent<UILabel>().text=pUID.ToString();
			Row.Find("Pos").GetComponent<UILabel>().text=Pos.ToString()+".";
			Row.Find("Nick").GetComponent<UILabel>().text=Nick;
			Row.Find("Klub").GetComponent<UILabel>().text=ClubTag;
			Row.Find("Pkt").GetComponent<UILabel>().text=Kille.ToString()+"/"+Smierc.ToString();
			Row.Find("Flag").GetComponent<UISprite>().spriteName=CountryFlag; //spriteName
			
			STT(Row,"Win",AMOUNTWIN.ToString("N0")+" {Kasa}");

			// Highlights the row whose uid matches the local player's.
			if (UID==pUID) {
				Row.Find("Tlo").GetComponent<UISprite>().color=Color.green;
				Row.Find("Tlo").GetComponent<UISprite>().alpha = 0.8f;
			}
		}
	}

	void Update() {
		if (isAfterUpdateData) {
			AfterUpdateData();
			isAfterUpdateData = false;
		}
	}

	public  void AfterUpdateData() {
		UIGrid G =Grid1.GetComponent<UIGrid>();
		G.Reposition();
		G =Grid2.GetComponent<UIGrid>();
		G.Reposition();
		Scroll1.ResetPosition();
		Scroll2.ResetPosition();
	}
}
