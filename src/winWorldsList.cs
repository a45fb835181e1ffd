/*
 * Lists game worlds and connects to the one a player picks. Open clears the grid and appends rows
 * from four lists in order, Da[2][0] to Da[2][3]. Each row stores the host, port and world id in
 * labels, and two flags decide whether its enter button is hidden, enabled or shown disabled.
 * BT_WorldEnter reads those labels back from the clicked row, closes all windows and connects.
 * Grid layout and scroll reset wait for the next Update.
 */
using System.Collections;
using Mad;
using UnityEngine;

public class winWorldsList : WIN {

	public Transform Grid;
	public Transform Scroll;
	public Transform RowPrefab;
	
	protected bool isAfterUpdateData;

	public override void Open(ArrayList Da) {
		ArrayList list = (ArrayList)Da[2];
		UIGrid Grid_ =Grid.GetComponent<UIGrid>();
		
		for (int i = Grid_.transform.childCount,j=0; j < i; j++) {
			Transform G= Grid_.transform.GetChild(j);
			Object.Destroy(G.gameObject);
		}

		ArrayList DaMy = (ArrayList) list[0];
		ArrayList DaPub = (ArrayList) list[1];
		ArrayList DaJoin = (ArrayList) list[2];
		ArrayList DaOff = (ArrayList) list[3];
		AddRows(DaMy);
		AddRows(DaPub);
		AddRows(DaJoin);
		AddRows(DaOff);
		RowPrefab.gameObject.SetActive(false);
		isAfterUpdateData = true;
	}

	void AddRows(ArrayList D) {
		UIGrid Grid_ =Grid.GetComponent<UIGrid>();
		
		for (int i=0;i<D.Count;i++) {
			// Every entry has at least eight fields; type 0 entries carry seven more numbers
			// starting at index 8.
			ArrayList list=(ArrayList)D[i];
			string host = (string)list[0];
			int port = (int)list[1];
			int type = (int)list[2];
			string wid = (string)list[3];
			string NameWor = (string)list[4];
			string mapName = (string)list[5];
			bool abroad = (bool)list[6];
			bool join = (bool)list[7];

			int RowNr = i+1;
			Transform Row=Instantiate(RowPrefab, new Vector3(0, 0, 0), Quaternion.identity);
			// Numbering restarts for each of the four lists, so row names can repeat within the
			// grid.
			Row.name =  RowNr.ToString();
			Row.transform.parent=Grid_.transform;
			Row.localScale=new Vector3(1,1,1);
			Row.gameObject.SetActive(true);
			Row.gameObject.layer = Grid_.gameObject.layer;
			 Transform BT_WorldEnter = Row.Find("BT_EnterWorld");
			
			if (!abroad) BT_WorldEnter.gameObject.SetActive(false); //przycisk do wejścia do tego swiata
			else {
				if (join) BT_WorldEnter.Find("Enabled").gameObject.SetActive(true); // włączam przycisk enabled
				else {
					BT_WorldEnter.GetComponent<UIButton>().enabled = false; // wyłączam przycisk
					BT_WorldEnter.Find("Disabled").gameObject.SetActive(true); // włączam przycisk disabled
				}
			}
			Row.Find("HOST").GetComponent<UILabel>().text=host;
			Row.Find("PORT").GetComponent<UILabel>().text=port.ToString();
			Row.Find("wid").GetComponent<UILabel>().text=wid.ToString();
			Row.Find("Nazwa").GetComponent<UILabel>().text=NameWor;
			Row.Find("Mapa").GetComponent<UILabel>().text=mapName;
			// These fields are cleared first, so rows of other types show them empty.
			Row.Find("OnLine").GetComponent<UILabel>().text=string.Empty;
			Row.Find("EliteLVL").GetComponent<UILabel>().text=string.Empty;
			Row.Find("ExpLVL").GetComponent<UILabel>().text=string.Empty;
			
			if (type==0) {
				int online = (int)list[8];
				int maxOnline = (int)list[9];
				int lvlMin = (int)list[10];
				int lvlMax = (int)list[11];
				int expMin = (int)list[12];
				int expMax = (int)list[13];
				int eliteReqLvl = (int)list[14];
				Row.Find("OnLine").GetComponent<UILabel>().text=online.ToString()+"/"+maxOnline.ToString();
				Row.Find("EliteLVL").GetComponent<UILabel>().text = lvlMin.ToString()+"-"+lvlMax.ToString();
				// The experience range is hidden only when it is exactly 1 to eliteReqLvl. For
				// example, 1-50 with an eliteReqLvl of 50 shows nothing, while 5-50 is shown.
				Row.Find("ExpLVL").GetComponent<UILabel>().text = (expMin!=1 || expMax!=eliteReqLvl) ? expMin.ToString()+"-"+expMax.ToString() : string.Empty;  //wyswietlane tylko gdy nie beda najnizsze wartosci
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
		UIGrid G =Grid.GetComponent<UIGrid>();
		G.Reposition();
		UIScrollView SC=Scroll.GetComponent<UIScrollView>();
		SC.ResetPosition();
	}
   
   
   public void BT_WorldEnter(){
	 	 // The clicked button's parent is taken as the row, whose labels hold the connection data
	 	 // written by AddRows.
	 	 Transform o=UICamera.hoveredObject.transform;
		 Transform O=o.parent;
		  string wid=O.Find("wid").GetComponent<UILabel>().text;
   	  string host = O.Find("HOST").GetComponent<UILabel>().text;
   	  string sport = O.Find("PORT").GetComponent<UILabel>().text;
	  // The port round-trips through the label text that AddRows wrote with port.ToString().
	  int port=int.Parse(sport);
	  GUIWC.CloseAllWindows();
	  UC.ConnectW(host,port, wid);
   }
}
