/*
 * Lists worlds open for friendly fights. Open clears the row grid, shows four add buttons
 * according to flags, and builds one row per entry from three lists. Each row keeps host, port and
 * world id in labels, which BT_WorldEnter reads back from the clicked button's parent row to
 * connect. Grid reposition and scroll reset are deferred to the next Update. BT_ADD sends a
 * request named after the button that was clicked.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

public class winFriendlyFights : WIN
{

	public Transform AddButtons;

	public Transform Grid;
	public Transform Scroll;
	public Transform RowPrefab;

	protected bool isAfterUpdateData = false;

	public override void Open(ArrayList Da)
	{
		ArrayList DA = (ArrayList)Da[2];

		//sprzatamy wiersze
		int childCount = Grid.childCount;
		// Destroy takes effect at the end of the frame, so the fixed childCount and GetChild
		// indexes stay valid.
		for (int i = 0; i < childCount; i++)
		{
			Transform aChild = Grid.GetChild(i);
			Destroy(aChild.gameObject);
		}

		// DA[0] holds the four add-button flags; DA[1] to DA[3] are row lists added in that order.
		ArrayList DATACTRL = (ArrayList)DA[0];
		ArrayList DATA1 = (ArrayList)DA[1];
		ArrayList DATA2 = (ArrayList)DA[2];
		ArrayList DATA3 = (ArrayList)DA[3];


		bool add_klub = (bool)DATACTRL[0];
		bool add_soj = (bool)DATACTRL[1];
		bool add_kraj = (bool)DATACTRL[2];
		bool add_friends = (bool)DATACTRL[3];
		//ustawiamy dostepnosc przycisków dodania
		AddButtons.Find("BT_AddKlub").gameObject.SetActive(add_klub);
		AddButtons.Find("BT_AddSoj").gameObject.SetActive(add_soj);
		AddButtons.Find("BT_AddKraj").gameObject.SetActive(add_kraj);
		AddButtons.Find("BT_AddFriends").gameObject.SetActive(add_friends);

		UIGrid gg = AddButtons.GetComponent<UIGrid>();
		gg.repositionNow = true;

		AddRows(DATA1);
		AddRows(DATA2);
		AddRows(DATA3);

		// Hiding the template after cloning keeps it from showing as a row; each clone was already
		// activated in AddRows.
		RowPrefab.gameObject.SetActive(false);

		isAfterUpdateData = true;
	}

	private void AddRows(ArrayList D)
	{
		UIGrid Gr = Grid.GetComponent<UIGrid>();

		for (int i = 0; i < D.Count; i++)
		{
			// Fields 0 to 8 are read for every row; fields 9 to 12 are read only when type is 0.
			ArrayList D_ROW = (ArrayList)D[i];
			string host = (string)D_ROW[0];
			int port = (int)D_ROW[1];
			int type = (int)D_ROW[2];
			string wid = (string)D_ROW[3];
			string Nazwa = (string)D_ROW[4];
			string mapName = (string)D_ROW[5];//(jest c.) gdy worldtype = 0,1,2,3
			bool canJoin = (bool)D_ROW[6];
			bool isPublic = (bool)D_ROW[7];
			string data = (string)D_ROW[8]; //(jest c.) gdy worldtype = 0

			// Rows are named by their 1-based position in their own list, so rows from different
			// lists can share a name.
			int ord = i + 1;

			Transform row = Instantiate(RowPrefab, new Vector3(0, 0, 0), Quaternion.identity);
			row.name = ord.ToString();
			row.transform.parent = Gr.transform;
			// Reparenting keeps the world scale, so the local scale is set back to 1; the layer is
			// copied so the row draws with the grid.
			row.localScale = new Vector3(1f, 1f, 1f);
			row.gameObject.SetActive(true);
			row.gameObject.layer = Gr.gameObject.layer;

			Transform bt_enter = row.Find("BT_EnterWorld");

			//czy join ok
			if (canJoin == false)
				bt_enter.gameObject.SetActive(false);
			else
			{
				//czy jakies dodatkowe wymagania?
				if (isPublic == true)
					bt_enter.Find("Enabled").gameObject.SetActive(true);
				else
				{
					bt_enter.GetComponent<UIButton>().enabled = false;
					bt_enter.Find("Disabled").gameObject.SetActive(true);
				}
			}

			row.Find("HOST").GetComponent<UILabel>().text = host;
			row.Find("PORT").GetComponent<UILabel>().text = port.ToString();
			row.Find("wid").GetComponent<UILabel>().text = wid;
			row.Find("Nazwa").GetComponent<UILabel>().text = Nazwa;
			// Uses the translation of "Map"+mapName if one exists, otherwise the raw name.
			row.Find("Mapa").GetComponent<UILabel>().text = TranslateExist("Map" + mapName) ? TranslateIT("Map" + mapName) : mapName;
			// Each space in the date string becomes a line break.
			row.Find("Data").GetComponent<UILabel>().text = data.Replace(" ", "\n");

			// Type 0 rows show players as, for example, "3/10" and the level range as "5-20". The
			// other listed types blank both labels, and any type outside both groups keeps the
			// prefab's text.
			if (type == 0)
			{
				int currPlayers = (int)D_ROW[9];
				int maxPlayers = (int)D_ROW[10];
				int minLevel = (int)D_ROW[11];
				int maxLevel = (int)D_ROW[12];
				row.Find("OnLine").GetComponent<UILabel>().text = currPlayers.ToString() + "/" + maxPlayers.ToString();
				row.Find("Lvl").GetComponent<UILabel>().text = minLevel.ToString() + "-" + maxLevel.ToString();
			}
			if (type == 1 || type == 2 || type == 3 || type == 10 || type == 11 || type == 12 || type == 13)
			{
				row.Find("OnLine").GetComponent<UILabel>().text = "";
				row.Find("Lvl").GetComponent<UILabel>().text = "";
			}
		}
	}

	void Update()
	{
		if (isAfterUpdateData == true)
		{
			AfterUpdateData();
			isAfterUpdateData = false;
		}
	}
	public void AfterUpdateData()
	{
		UIGrid gg = Grid.GetComponent<UIGrid>();
		gg.Reposition();

		UIScrollView ggs = Scroll.GetComponent<UIScrollView>();
		ggs.ResetPosition();
	}

	public void BT_WorldEnter()
	{
		// The clicked button is taken to be the hovered object, and its parent is the row that
		// holds the hidden connection labels.
		Transform clickObject = UICamera.hoveredObject.transform;
		Transform parent = clickObject.parent;

		string wid = parent.Find("wid").GetComponent<UILabel>().text;
		string host = parent.Find("HOST").GetComponent<UILabel>().text;
		string port = parent.Find("PORT").GetComponent<UILabel>().text;

		// int.Parse throws if the PORT label text is not a number.
		int Port = int.Parse(port);

		GUIWC.CloseAllWindows();
		UC.ConnectW(host, Port, wid);
	}



	public void BT_ADD() // FriendlyFights
	{
		Transform trOBJ = UICamera.hoveredObject.transform;

		string Name = trOBJ.name;
		// Example: a button named "BT_AddKlub" sends "FriendlyFightsAddKlub".
		string Name_ = Regex.Replace(Name, "BT_", "");

		ArrayList D = new ArrayList();
		D.Add("FriendlyFights" + Name_);
		Send(D, true);
	}
}
