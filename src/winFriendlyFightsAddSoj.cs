/*
 * Edits one friendly-fight entry whose sides are filled with picks requested through a popup of
 * type Soj. Open fills the date and map popups, the player count, the two side names and Sides,
 * the list of uid pairs, from the window data and draws them. BT_ADD records the clicked row and
 * slot; PopUpBtClick writes the chosen uid there, grows Sides by an empty row when needed, redraws
 * and sends the state with add false. BT_Submit sends the same message with add true. MapsConfig,
 * keyed by popup position, supplies the map id and player limit for CurentMap.
 */
using UnityEngine;
using Hashtable = System.Collections.Hashtable;

using System.Collections;
using System.Collections.Generic;

using System.Text.RegularExpressions;

public class winFriendlyFightsAddSoj : WIN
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

	/// <summary>
	/// Uid to name lookup for row labels; the [uid, name] pairs from CN[3] are loaded in Open, and
	/// every popup pick adds its own.
	/// </summary>
	Hashtable NazwyByID = new Hashtable();
	#region params	

	/// <summary>
	/// Taken from Config[0]; limits how many rows Sides can grow to and how many UpdateSides draws.
	/// </summary>
	int MaxSides;

	Hashtable MapsConfig;
	int CurentMap;
	string CurentMapID;
	string CurDate;
	/// <summary>
	/// Entries are [slot 1 uid, slot 2 uid] per row, 0 meaning nothing picked; sent as is by
	/// Submit.
	/// </summary>
	ArrayList Sides;
	int iRow;
	int iSide;

	UIInput Side1;
	UIInput Side2;
	#endregion
	public override void Open(ArrayList Da)
	{
		AddRowPrefab.gameObject.SetActive(false);

		MapsConfig = new Hashtable();

		// CN holds, in order: config, dates, maps as [id, name, zone, max players], [uid, name]
		// pairs and the saved entry [PostRow, Sides].
		ArrayList CN = (ArrayList)Da[2];		
		Config = (ArrayList)CN[0];
		
		Daty = (ArrayList)CN[1];
		Mapy = (ArrayList)CN[2]; 
		
		ArrayList Kluby = (ArrayList)CN[3]; 
		Post = (ArrayList)CN[4];
		
		for (int i = 0; i < Kluby.Count; i++)
		{
			ArrayList Klub = (ArrayList)Kluby[i];
			int uid = (int)Klub[0];
			string Name = (string)Klub[1];
			NazwyByID[uid] = Name;
		}
		
		// PostRow: 0 date, 1 map id, 2 player count, 3 and 4 side names, 5 whether BT_Submit is
		// shown.
		ArrayList PostRow = (ArrayList)Post[0];
		Sides = (ArrayList)Post[1];

		bool IsAllowAdd = (bool)PostRow[5];
		base.transform.Find( "BT_Submit" ).gameObject.SetActive( IsAllowAdd );
		CurDate = (string)PostRow[0];
		CurentMapID = (string)PostRow[1];
		int Players_ = (int)PostRow[2];
		Players.value = Players_.ToString();
		Side1 = base.transform.Find( "Side1" ).GetComponent<UIInput>();
		Side2 = base.transform.Find( "Side2" ).GetComponent<UIInput>();
		Side1.value = (string)PostRow[3];
		Side2.value = (string)PostRow[4];

		MaxSides = (int)Config[0];
		// An entry with no saved sides starts with one empty row, so UpdateSides always finds a
		// row 0.
		if (Sides == null)
		{
			Sides = new ArrayList();
			Sides.Add(new ArrayList() { 0, 0 });
		}

		List<string> items1 = FillPopupList( SelectDate, Daty, CurDate );
		ArrayList items2 = new ArrayList();
		for (int i = 0; i < Mapy.Count; i++)
		{
			ArrayList Map = (ArrayList)Mapy[i];
			string mid = (string)Map[0];
			string mname = (string)Map[1];
			string zone = (string)Map[2];
			int maxplayer = (int)Map[3];
			
			Hashtable map = new Hashtable();
			map["id"] = mid;
			string mname0 = TranslateExist( "Map"+mname ) ? TranslateIT( "Map"+mname ) : mname; 
			map["Name"] = mname0 + string.Format( " ({0}, {1})", zone, maxplayer ); 
			map["MaxPlayer"] = maxplayer;
			
			items2.Add( map["Name"] );
			// The key is the label's first position in items2; two maps with an equal label end up
			// under one key, the later one kept.
			int index = items2.IndexOf( map["Name"] );
			map["index"] = index;

			MapsConfig[index] = map;

			// Without a matching id, CurentMap keeps its previous value, which is 0 on the first
			// open.
			if( CurentMapID == mid ) 
			{
				CurentMapID = mid;
				CurentMap = index;
			}
		}

		Hashtable cmap = (Hashtable)MapsConfig[CurentMap];
		List<string> items3 = FillPopupList( SelectMap, items2, ( string )cmap[ "Name" ] );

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
			CurentMap = SelectMap.items.IndexOf( SelectMap.value );
			Hashtable map = (Hashtable)MapsConfig[CurentMap];
			int maxplayer = (int)map["MaxPlayer"];
			// Unlike the other two windows, a map change keeps the player count and lowers it only
			// if it is above the new map's maximum or is no number.
			int p;
			if (!int.TryParse(Players.value, out p) || p > maxplayer)
			{
				Players.value = maxplayer.ToString();
			}
			UpdatePlayers();
		}
		catch (System.Exception)
		{
		}
	}
	/// <summary>
	/// Brings Players into 1..limit; with limit 4, "7" and "0" become "4". An empty field is filled
	/// only when it is not focused. A non-number or a focused empty field makes int.Parse throw,
	/// which is swallowed, so the text stays.
	/// </summary>
	public void UpdatePlayers()
	{
		try
		{
			Hashtable map = (Hashtable)MapsConfig[CurentMap];
			int maxplayer = (int)map["MaxPlayer"];			
			if (Players.value == string.Empty && !Players.isSelected)
			{
				Players.value = maxplayer.ToString();
			}
			int p = int.Parse(Players.value);
			if (p <= 0)
			{
				Players.value = maxplayer.ToString();
			}
			if (p > maxplayer)
			{
				Players.value = maxplayer.ToString();
			}
		}
		catch (System.Exception)
		{
		}
	}	
	/// <summary>
	/// p is [uid, name]. Example with MaxSides 2: Sides [[3,0]], iRow 0, iSide 0 and uid 9 give
	/// [[9,0]], then [0,0] is appended because the last row has a pick; a further row is never
	/// added at 2 rows.
	/// </summary>
	public void PopUpBtClick( ArrayList p )
	{
		int uid = ( int )p[0];
		string Name = ( string )p[1];
		NazwyByID[uid] = Name;

		try
		{
			ArrayList X = (ArrayList)Sides[iRow];
			X[iSide] = uid;
			Sides[iRow] = X;

			int count = Sides.Count;
			if (count < MaxSides)
			{
				ArrayList lastX = (ArrayList)Sides[count-1];
				if (((int)lastX[0] != 0) || ((int)lastX[1] != 0))
				{
					Sides.Add( new ArrayList() { 0, 0 } );
				}
			}
		}
		catch (System.Exception ex)
		{
			UnityEngine.Debug.LogError(ex);
		}
		// Runs after the try, so even when writing the pick fails the grid is redrawn and the
		// state is sent.
		UpdateSides();
		Submit( false );
	}

	public void BT_ADD()
	{		
		try
		{
			// The hovered Add1 or Add2 button gives slot 0 or 1 after stripping "Add", and its
			// parent row's index name, set in UpdateSides, gives iRow.
			Transform t = UICamera.hoveredObject.transform;
			string name = t.name;
			string x = Regex.Replace( name, "Add", string.Empty );
			iRow = int.Parse( t.parent.name );
			iSide = int.Parse( x ) - 1;

			ArrayList p = new ArrayList();
			p.Add( "PopUpSelect" );
			p.Add( "Soj" );
			p.Add( transform.name );	// sender
			Send( p, true );			
		}
		catch (System.Exception ex)
		{
			UnityEngine.Debug.LogError(ex);
		}
	}
	/// <summary>
	/// Rebuilds the grid from Sides, at most MaxSides rows, naming each row by its index. A uid
	/// missing from NazwyByID, such as 0, leaves the label null.
	/// </summary>
	public void UpdateSides()
	{
		CleanGrid( Grid );

		for (int i = 0; i < MaxSides; i++)
		{
			if (i>=1 && Sides.Count <= i) break;
			Transform g = Add2Grid( Grid, AddRowPrefab );
			g.name = i.ToString();
			ArrayList X = (ArrayList)Sides[i];

			try
			{
				int uid1 = (int)X[0];
				string n1 = (string)NazwyByID[uid1];
				g.Find("Name1").GetComponent<UILabel>().text = n1;
				if (i == 0)
				{
					// The first slot of row 0 gets no Add button, so it can only come from the
					// saved Sides.
					g.Find("Add1").gameObject.SetActive(false);
				}
				
				int uid2 = (int)X[1];
				string n2 = (string)NazwyByID[uid2];
				g.Find("Name2").GetComponent<UILabel>().text = n2;

				// Empty side inputs take the first row's names after
				// hsUtils.RemoveBBCodeAndContent.
				if (i == 0 && Side1.value == string.Empty && n1!=null && n1.Length > 0)
				{
					Side1.value = hsUtils.RemoveBBCodeAndContent(n1);
				}
				if (i == 0 && Side2.value == string.Empty && n2!=null && n2.Length > 0)
				{
					Side2.value = hsUtils.RemoveBBCodeAndContent(n2);
				}
			}
			catch (System.Exception ex)
			{
				UnityEngine.Debug.Log(ex);
			}

		}
		Grid.repositionNow = true;
	}

	/// <summary>
	/// Players must parse as an int, or int.Parse throws before Send. The sixth field is the add
	/// flag, not the allow flag read in Open.
	/// </summary>
	public void Submit( bool add )
	{
		Hashtable CurMap = (Hashtable)MapsConfig[CurentMap];
		string mapid = (string)CurMap["id"];

		ArrayList PostRow = new ArrayList() {
			CurDate,									// 0
			mapid,										// 1
			int.Parse(Players.value),					// 2
			Side1.value,								// 3
			Side2.value,								// 4
			add
		};

		ArrayList p = new ArrayList();
		p.Add( "FriendlyFightsAddSoj" );
		p.Add( PostRow );
		p.Add( Sides );
		
		Send( p, true );		
	}	
	public void BT_Submit()
	{
		Submit( true );
	}
}
