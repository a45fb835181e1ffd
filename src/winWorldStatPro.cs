/*
 * Shows one page of a paged ranking. Open reads [page, maxPage, players] from Da[2] and stores the
 * page numbers. It enables PageUp only after page 1 and PageDown only before the last page,
 * rebuilds the grid rows, and defers the grid layout to the next Update. Each paging method sends
 * a WorldStatPro request with the wanted page number.
 */
using System.Collections;
using Mad;
using UnityEngine;

public class winWorldStatPro : WIN
{
	public Transform Grid;
	public Transform RowPrefab;
	
	protected  int PAGE;
	protected  int MAX_PAGE;
	protected bool isAfterUpdateData;

	public override void Open(ArrayList Da) {
		ArrayList list = (ArrayList)Da[2];
		PAGE = (int)list[0];
		MAX_PAGE=(int)list[1];
		ArrayList Players = (ArrayList)list[2];
		int c = Players.Count;
		int uid =Me.UID;
		bool UpBtn=true;
		bool DownBtn=true;
		if (PAGE==1) UpBtn=false;
		// With a single page, PAGE equals both 1 and MAX_PAGE, so both buttons are disabled.
		if (PAGE==MAX_PAGE) DownBtn=false;

		
		UIButton Btn=transform.Find("PageUp").GetComponent<UIButton>();
		Btn.isEnabled = UpBtn;
		
		Btn=transform.Find("PageDown").GetComponent<UIButton>();
		Btn.isEnabled = DownBtn;
		
		UIGrid Grid_ =Grid.GetComponent<UIGrid>();
		
		for (int i = Grid_.transform.childCount,j=0; j < i; j++) {
			Transform G= Grid_.transform.GetChild(j);
			Object.Destroy(G.gameObject);
		}
		
		for(int j=0;j<c;j++) {
			ArrayList da= (ArrayList)Players[j];
			// Position comes from the server rather than the loop index, because a page can start
			// anywhere in the ranking.
			int Pos = (int)da[0];
			int pUID = (int)da[1];
			string Nick = (string) da[2];
			string ClubTag = (string)da[3];	//tag
			int  AMOUNTWIN= (int)da[4];

			Transform Row=Instantiate(RowPrefab, new Vector3(0, 0, 0), Quaternion.identity);
			Row.name =  Pos.ToString();
			Row.transform.parent=Grid_.transform;

			Row.Find("uid").GetComponent<UILabel>().text=pUID.ToString();
			Row.Find("Pos").GetComponent<UILabel>().text=Pos.ToString()+".";
			Row.Find("Nick").GetComponent<UILabel>().text=Nick;
			Row.Find("Klub").GetComponent<UILabel>().text=ClubTag;
			// This view shows the winnings in the Pkt column, without number formatting.
			Row.Find("Pkt").GetComponent<UILabel>().text=AMOUNTWIN.ToString();
			
			Row.localScale=new Vector3(1,1,1);
			Row.gameObject.SetActive(true);
			Row.gameObject.layer = Grid_.gameObject.layer;

			if (uid==pUID) {
				Row.Find("Tlo").GetComponent<UISprite>().color=Color.green;
				Row.Find("Tlo").GetComponent<UISprite>().alpha = 0.8f;
			}
		}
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

	public void PageUpHome() {
		ArrayList d=new ArrayList();
		d.Add("WorldStatPro");
		d.Add(1);
		Send(d,false);
	}
	
	public void PageUp() {
		ArrayList d=new ArrayList();
		d.Add("WorldStatPro");
		// Relies on the PAGE stored by the last Open; the button is disabled on page 1, where this
		// would send 0.
		d.Add(PAGE-1);
		Send(d,false);
	}

	public void PageMe() {
		ArrayList d=new ArrayList();
		d.Add("WorldStatPro");
		d.Add(0);				//0=ja
		Send(d,false);
	}

	
	public void PageDown() {
		ArrayList d=new ArrayList();
		d.Add("WorldStatPro");
		d.Add(PAGE+1);
		Send(d,false);
	}
	
	public void PageDownEnd() {
		ArrayList d=new ArrayList();
		d.Add("WorldStatPro");
		d.Add(MAX_PAGE);		//ilosc stron==końcowa strona
		Send(d,false);
	}
}
