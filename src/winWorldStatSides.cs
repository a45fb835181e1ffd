/*
 * Shows team rankings as one tab per team, each with its own grid of player rows. Open handles
 * only data whose first entry is 3. Each following entry is a team whose first element is [teamId,
 * name] and whose remaining elements are players. Both templates are active only while building,
 * and every child grid and scroll view is laid out on the next Update.
 */
using System.Collections;
using Mad;
using UnityEngine;

public class winWorldStatSides : WIN
{
	public Transform Grid;
	public Transform RowPrefab;
	public Transform TabPrefab;
	
	protected bool isAfterUpdateData;

	public override void Open(ArrayList Da) {
		ArrayList list = (ArrayList)Da[2];
		RowPrefab.gameObject.SetActive(true);
		TabPrefab.gameObject.SetActive(true);
		int uid =Me.UID;
		CleanGrid(Grid);

		int Wyswietlacz = (int)list[0];
		if (Wyswietlacz==3) {
			for (int i=1,j=list.Count;i<j;i++) {
				ArrayList DaTeam= (ArrayList)list[i];				
				ArrayList DaTeam1= (ArrayList)DaTeam[0];
				int TeamUID = (int)DaTeam1[0];
				string TeamName = (string)DaTeam1[1];
				// Removing the header in place leaves only player entries for AddRow, and it also
				// changes the list passed in from the server data.
				DaTeam.RemoveAt(0);
				
				Transform Tab=Add2Grid(Grid,TabPrefab);
				Tab.Find("Name").GetComponent<UILabel>().text=TeamName;
				
				Transform Grid_=Tab.GetComponentInChildren<UIGrid>().transform;
				CleanGrid(Grid_);
				
				AddRow(Grid_,DaTeam,uid);
			}
		}

		RowPrefab.gameObject.SetActive(false);
		TabPrefab.gameObject.SetActive(false);
		isAfterUpdateData = true;
	}


	/// <summary>
	/// Each player entry is [uid, nick, total, kills, deaths, club, flag, winnings, gold bonus,
	/// token bonus].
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
			int  BONUS_GOLDS= (int)da[8];
			int  BONUS_TOKENS= (int)da[9];
			int Pos=i+1;
			
			Transform Row=Add2Grid(Grid,RowPrefab);

			Row.Find("uid").GetComponent<UILabel>().text=pUID.ToString();
			Row.Find("Pos").GetComponent<UILabel>().text=Pos.ToString()+".";
			Row.Find("Nick").GetComponent<UILabel>().text=Nick;
			Row.Find("Klub").GetComponent<UILabel>().text=ClubTag;
			Row.Find("Pkt").GetComponent<UILabel>().text=Kille.ToString()+"/"+Smierc.ToString();
			Row.Find("Flag").GetComponent<UISprite>().spriteName=CountryFlag; //spriteName
			
			// Zero or negative amounts blank the label, so a row with no gold shows nothing rather
			// than 0.
			STT(Row,"Kasa",(AMOUNTWIN>0) ? AMOUNTWIN.ToString("N0")+" {Kasa}" : string.Empty);
			STT(Row,"Gold",(BONUS_GOLDS>0) ? BONUS_GOLDS.ToString("N0")+" {Gold}" : string.Empty);
			STT(Row,"Spins",(BONUS_TOKENS>0) ? BONUS_TOKENS.ToString("N0")+" {Spins}" : string.Empty);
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
		// Finds the grids inside every tab, so each one is laid out, not only the outer grid.
		UIGrid[] stats= transform.GetComponentsInChildren<UIGrid>();
		foreach (UIGrid stat in stats) stat.Reposition();
		UIScrollView[] Stats = transform.GetComponentsInChildren<UIScrollView>();
		foreach (UIScrollView Stat in Stats) Stat.ResetPosition();

	}
}
