/*
 * Form for setting up a friendly fight with a date, a map, a player count, two side names and rows
 * of participant pairs. Open parses the config, dates, maps, ID-to-name table and earlier post,
 * builds MapsConfig keyed by popup position, clamps the player count and draws the rows. BT_ADD
 * records the chosen row and side and asks for a friend picker. PopUpBtClick stores the picked ID
 * in Sides, may append an empty row, redraws the rows and sends the state without finalizing.
 * BT_Submit sends it with add set to true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class winFriendlyFightsAddFriends : WIN
{
	public UIPopupList SelectDate;
	public UIPopupList SelectMap;
	public UIInput Players;
	public UIGrid Grid;
	public Transform AddRowPrefab;



	ArrayList Config;
	ArrayList Daty;
	ArrayList Mapy;
	ArrayList Post;

	int MaxSides;
	System.Collections.Hashtable MapsConfig;

	int CurentMap = 0;
	string CurentMapID;
	string CurDate;

	/// <summary>
	/// Each element is an [id1, id2] pair; an ID of 0 marks an empty place.
	/// </summary>
	ArrayList Sides;

	/// <summary>
	/// BT_ADD sets these and PopUpBtClick reads them, so a pick applies to the last Add button that
	/// was clicked.
	/// </summary>
	int iRow;
	int iSide;

	UIInput Side1;
	UIInput Side2;

	/// <summary>
	/// Maps a participant ID to its display name, filled from Open and from each pick.
	/// </summary>
	private Hashtable NazwyByID = new Hashtable();

	public override void Open(ArrayList Da)
	{
		AddRowPrefab.gameObject.SetActive(false);

		MapsConfig = new Hashtable();

		// DA[0] is the config with MaxSides at [0], DA[1] the dates, DA[2] the maps as [id, short
		// name, prefix, max players], DA[3] [id, name] pairs, and DA[4] [post fields, sides].
		ArrayList DA = (ArrayList)Da[2];
		Config = (ArrayList)DA[0];
		Daty = (ArrayList)DA[1];
		Mapy = (ArrayList)DA[2];
		ArrayList Nazwy = (ArrayList)DA[3];
		Post = (ArrayList)DA[4];

		for (int i = 0; i < Nazwy.Count; i++)
		{
			ArrayList D = (ArrayList)Nazwy[i];
			int ID = (int)D[0];
			string Nazwa = (string)D[1];
			NazwyByID[ID] = Nazwa;
		}


		ArrayList POST = (ArrayList)Post[0];
		Sides = (ArrayList)Post[1];

		// POST is [date, map id, players, side1 name, side2 name, allow-submit flag].
		bool IsAllowAdd = (bool)POST[5];



		transform.Find("BT_Submit").gameObject.SetActive(IsAllowAdd);






		CurDate = (string)POST[0];
		CurentMapID = (string)POST[1];
		int iPlayers = (int)POST[2];

		Players.value = iPlayers.ToString();

		Side1 = transform.Find("Side1").GetComponent<UIInput>();
		Side2 = transform.Find("Side2").GetComponent<UIInput>();


		Side1.value = (string)POST[3];
		Side2.value = (string)POST[4];


		MaxSides = (int)Config[0];


		// Without sides data, one empty pair is created so that row 0 can be drawn.
		if (Sides == null)
		{
			Sides = new ArrayList();
			Sides.Add(new ArrayList() { 0, 0 });
		}

		List<string> _datylist = FillPopupList(SelectDate, Daty, CurDate);


		ArrayList MapyList = new ArrayList();

		for (int i = 0; i < Mapy.Count; i++)
		{
			ArrayList Mapka = (ArrayList)Mapy[i];
			string id = (string)Mapka[0];
			string short_name = (string)Mapka[1];
			string Prefix = (string)Mapka[2];
			int MaxPlayer = (int)Mapka[3];

			Hashtable D = new Hashtable();
			D["id"] = id;
			D["MaxPlayer"] = MaxPlayer;

			string MapName = (TranslateExist("Map" + short_name)) ? TranslateIT("Map" + short_name) : short_name;
			// Example: a map with prefix "P" and 8 players is shown as "Name (P, 8)".
			MapName += " (" + Prefix + ", " + MaxPlayer + ")";
			D["Name"] = MapName;

			MapyList.Add(D["Name"]);
			// IndexOf returns the first match, so the key is the map's position in the popup list
			// unless two maps share a display name.
			int index = MapyList.IndexOf(D["Name"]);

			D["index"] = index;
			MapsConfig[index] = D;

			// If no map matches, CurentMap keeps its earlier value, which is 0 on the first
			// opening.
			if (CurentMapID == id)
			{
				CurentMapID = id;
				CurentMap = index;
			}
		}


		Hashtable Extracted = (Hashtable)MapsConfig[CurentMap];

		List<string> _maplist = FillPopupList(SelectMap, MapyList, (string)Extracted["Name"]);

		UpdatePlayers();
		UpdateSides();
	}

	public void DateChange()
	{
		CurDate = SelectDate.value;
	}
	public void MapChange()
	{
		try
		{
			// The popup items and the MapsConfig keys are built in the same order, so the selected
			// position finds its map; the player count resets to that map's maximum.
			CurentMap = SelectMap.items.IndexOf(SelectMap.value);

			Hashtable Extracted = (Hashtable)MapsConfig[CurentMap];

			int MaxPlayer = (int)Extracted["MaxPlayer"];
			Players.value = MaxPlayer.ToString();

			UpdatePlayers();
		}
		catch (System.Exception) { }
	}

	public void UpdatePlayers()
	{
		try
		{
			Hashtable Extracted = (Hashtable)MapsConfig[CurentMap];
			int MaxPlayer = (int)Extracted["MaxPlayer"];

			// An empty field that doesn't have focus gets the maximum. With a maximum of 8, "0"
			// and "12" both become "8", and "5" stays. Text that isn't a number throws in Parse,
			// the exception is caught, and the field is left unchanged.
			if (Players.value == "" && Players.isSelected == false)
				Players.value = MaxPlayer.ToString();

			int PL = int.Parse(Players.value);

			if (PL <= 0)
				Players.value = MaxPlayer.ToString();

			if (PL > MaxPlayer)
				Players.value = MaxPlayer.ToString();
		}
		catch (System.Exception) { }
	}

	public void PopUpBtClick(ArrayList D) //FriendlyFights
	{
		int ID = (int)D[0];
		string Nazwa = (string)D[1];
		NazwyByID[ID] = Nazwa;

		try
		{
			ArrayList S = (ArrayList)Sides[iRow];

			S[iSide] = ID;
			Sides[iRow] = S;

			int Sides_count = Sides.Count;

			// A new empty row is added only while there are fewer rows than MaxSides and the last
			// row holds an ID; for example, [[4,0]] becomes [[4,0],[0,0]].
			if (Sides_count < MaxSides)
			{
				ArrayList AL = (ArrayList)Sides[Sides_count - 1];
				int z1 = (int)AL[0];
				int z2 = (int)AL[1];
				if (z1 != 0 || z2 != 0)
					Sides.Add(new ArrayList() { 0, 0 });
			}
		}
		catch (System.Exception e) { Debug.LogError(e); }

		UpdateSides();
		// Sends the current state with add set to false, so the pick is reported without a final
		// submit.
		Submit(false);
	}

	public void BT_ADD() //FriendlyFights
	{
		try
		{
			Transform trOBJ = UICamera.hoveredObject.transform;

			string Name = trOBJ.name;
			string Name_ = Regex.Replace(Name, "Add", "");

			// The row index comes from the row name set in UpdateSides; "Add1" maps to side 0 and
			// "Add2" to side 1.
			iRow = int.Parse(trOBJ.parent.name);
			iSide = int.Parse(Name_) - 1;

			
			ArrayList D = new ArrayList();
			D.Add("PopUpSelect");
			D.Add("Friends");
			D.Add(transform.name);
			Send(D, true);
		}
		catch (System.Exception e) { Debug.LogError(e); }
	}

	public void UpdateSides()
	{
		CleanGrid(Grid);
		for (int i = 0; i < MaxSides; i++)
		{
			// Draws one row per pair, stopping at Sides.Count or MaxSides, whichever comes first.
			if (i >= 1 && Sides.Count <= i)
				break;

			Transform Row = Add2Grid(Grid, AddRowPrefab);
			Row.name = i.ToString();

			ArrayList SIDE = (ArrayList)Sides[i];
			try
			{
				int ID1 = (int)SIDE[0];
				string name1 = (string)NazwyByID[ID1];
				Row.Find("Name1").GetComponent<UILabel>().text = name1;

				// The first place of row 0 has no Add button, so it cannot be changed from this
				// form.
				if (i == 0)
					Row.Find("Add1").gameObject.SetActive(false);

				int ID2 = (int)SIDE[1];
				string name2 = (string)NazwyByID[ID2];
				Row.Find("Name2").GetComponent<UILabel>().text = name2;

				// Empty side-name fields take the row 0 names with BBCode removed.
				if (i == 0 && Side1.value == "" && name1 != null && name1.Length > 0)
					Side1.value = hsUtils.RemoveBBCodeAndContent(name1);

				if (i == 0 && Side2.value == "" && name2 != null && name2.Length > 0)
					Side2.value = hsUtils.RemoveBBCodeAndContent(name2);
			}
			catch (System.Exception e)
			{
				Debug.Log(e);
			}
		}
		Grid.repositionNow = true;
	}

	public void BT_Submit()
	{
		Submit(true);
	}

	public void Submit(bool add)
	{
		Hashtable Extracted = (Hashtable)MapsConfig[CurentMap];
		string id = (string)Extracted["id"];

		// The order matches the POST read in Open, with the last field replaced by the add flag;
		// int.Parse throws if Players is not a number.
		ArrayList POST = new ArrayList { CurDate, id, int.Parse(Players.value), Side1.value, Side2.value, add };

		ArrayList D = new ArrayList();
		D.Add("FriendlyFightsAddFriends");
		D.Add(POST);
		D.Add(Sides);
		Send(D, true);
	}
}
