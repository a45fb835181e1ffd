/*
 * Fills a ranking grid from server data. Open clears the grid's children. When the first list
 * entry is 1, it instantiates one row per following entry, filled with the id, position, nick,
 * club, points, kills, deaths, flag and winnings, and tints the local player's row green. Layout
 * is deferred: Open sets a flag, and the next Update repositions the grid once.
 */
using System.Collections;
using Mad;
using UnityEngine;

public class winWorldStat1 : WIN
{
	public Transform Grid;
	public Transform RowPrefab;
	
	protected bool isAfterUpdateData;

	public override void Open(ArrayList Da) {
		ArrayList list = (ArrayList)Da[2];
		int uid =Me.UID;
		UIGrid Grid_ =Grid.GetComponent<UIGrid>();
		
		// The child count is read once; Destroy is deferred to the end of the frame, so the
		// children stay indexable during the loop.
		for (int i = Grid_.transform.childCount,j=0; j < i; j++) {
			Transform G= Grid_.transform.GetChild(j);
			Object.Destroy(G.gameObject);
		}
	
		int Wyswietlacz = (int)list[0];
		if (Wyswietlacz==1) {

			for(int i=list.Count,j=1;j<i;j++) {
				ArrayList da= (ArrayList)list[j];
				int pUID = (int)da[0];
				string Nick = (string) da[1];
				int Total= (int) da[2];
				int Punkty= (int) da[3];
				int Kille= (int) da[4];
				int Smierc= (int) da[5];
				string ClubTag = (string)da[6];
				string CountryFlag = (string) da[7];
				int  AMOUNTWIN= (int)da[8];
				// Position is the entry's index in the list, so the first player after the header
				// entry gets position 1.
				int Pos=j;
				
				Transform Row=Instantiate(RowPrefab, new Vector3(0, 0, 0), Quaternion.identity);
				Row.name =  Pos.ToString();
				Row.transform.parent=Grid_.transform;

				Row.Find("uid").GetComponent<UILabel>().text=pUID.ToString();
				Row.Find("Pos").GetComponent<UILabel>().text=Pos.ToString()+".";
				Row.Find("Nick").GetComponent<UILabel>().text=Nick;
				Row.Find("Klub").GetComponent<UILabel>().text=ClubTag;
				Row.Find("Pkt").GetComponent<UILabel>().text=Punkty.ToString();
				Row.Find("Kill").GetComponent<UILabel>().text=Kille.ToString();
				Row.Find("Die").GetComponent<UILabel>().text=Smierc.ToString();
				Row.Find("Flag").GetComponent<UISprite>().spriteName=CountryFlag; //spriteName

				STT(Row,"Win",AMOUNTWIN.ToString("N0")+" {Kasa}");

				
				Row.localScale=new Vector3(1,1,1);
				Row.gameObject.SetActive(true);

				Row.gameObject.layer = Grid_.gameObject.layer;
				
				if (uid==pUID) {
					Row.Find("Tlo").GetComponent<UISprite>().color=Color.green;
					Row.Find("Tlo").GetComponent<UISprite>().alpha = 0.6f;
				}
			}
		}
		
		// Hides the template so that only the instantiated rows show.
		RowPrefab.gameObject.SetActive(false);
		isAfterUpdateData = true;
	}

	void Update() {
		if (isAfterUpdateData) {
			AfterUpdateData();
			isAfterUpdateData = false;
		}
	}

	public  void AfterUpdateData() {
		UIGrid G =Grid.GetComponent<UIGrid>();
		G.Reposition();
	
	   
	}
}
