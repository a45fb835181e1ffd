/*
 * Edits one friendly-fight entry whose two sides are built from picks identified by uid. Open
 * unpacks the window data into the date and map popups, the player count, two side names and the
 * list of paired picks, then draws them. BT_ADD remembers which row and slot was clicked and
 * requests a selection popup; PopUpBtClick writes the returned uid into that slot, may append an
 * empty row, redraws and sends the state with the add flag false. MapsConfig links popup positions
 * to map ids and player limits, so CurentMap must point into it before UpdatePlayers or Submit
 * run.
 */
using UnityEngine;
using Hashtable = System.Collections.Hashtable;

using System.Collections;
using System.Collections.Generic;

using System.Text.RegularExpressions;

public class winFriendlyFightsAddKlub : WIN
{
	public UIPopupList SelectDate;
	public UIPopupList SelectMap;
	public UIInput Players;
	public UIGrid Grid;
	public Transform AddRowPrefab;

	ArrayList Config;
	ArrayList Daty;
	ArrayList Mapy;
	ArrayList Kluby;
	ArrayList Post;

	/// <summary>
	/// Uid to display name; filled from CN[3] in Open, extended by every PopUpBtClick and read by
	/// UpdateSides to label both slots.
	/// </summary>
	Hashtable NazwyByID = new Hashtable();
	#region params

	int MaxSides;

	Hashtable MapsConfig;
	int CurentMap;
	string CurentMapID;
	string CurDate;
	/// <summary>
	/// Two-element lists holding the uids for slot 1 and slot 2 of each row; 0 means the slot is
	/// still empty.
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

		// CN layout: 0 config, 1 dates, 2 maps as [id, name, zone, max players], 3 [uid, name]
		// pairs, 4 the saved entry as [PostRow, Sides].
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
		// With no saved sides, start with one empty row so UpdateSides has a row 0 to draw.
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
			string trname = TranslateExist( "Map"+mname ) ? TranslateIT( "Map"+mname ) : mname; 
			map["Name"] = trname + string.Format( " ({0}, {1})", zone, maxplayer );
			map["MaxPlayer"] = maxplayer;

			items2.Add( map["Name"] );
			// IndexOf returns the first match, so two maps with the same label share one position
			// and the later one replaces the earlier in MapsConfig.
			int index = items2.IndexOf( map["Name"] );
			map["index"] = index;

			MapsConfig[index] = map;

			// If no map id matches, CurentMap keeps its earlier value (0 on the first open), so
			// that map is selected.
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
			Players.value = maxplayer.ToString();
			UpdatePlayers();
		}
		catch (System.Exception)
		{
		}
	}
	/// <summary>
	/// Keeps Players between 1 and the map's limit: with limit 8, "12" and "0" both become "8". An
	/// empty field is refilled only when not focused; an empty focused field or a non-number makes
	/// int.Parse throw, which is swallowed, leaving the text as typed.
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
	/// Example with MaxSides 3: Sides [[5,0]], iRow 0, iSide 1 and uid 7 give [[5,7]]; the last row
	/// is no longer empty, so [0,0] is appended. Once Sides has MaxSides rows, none is added.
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
			if(count < MaxSides)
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
		UpdateSides();
		Submit( false );
	}

	public void BT_ADD()
	{		
		try
		{
			// The clicked button is named Add1 or Add2 inside a row named by its Sides index, so
			// Add2 in row "1" gives iRow 1 and iSide 1.
			Transform t = UICamera.hoveredObject.transform;
			string name = t.name;
			string x = Regex.Replace( name, "Add", string.Empty );
			iRow = int.Parse( t.parent.name );
			iSide = int.Parse( x ) - 1;

			ArrayList p = new ArrayList();
			p.Add( "PopUpSelect" );
			p.Add( "Klub" );
			p.Add( transform.name );	// sender
			Send( p, true );			
		}
		catch (System.Exception ex)
		{
			UnityEngine.Debug.LogError(ex);
		}
	}
	/// <summary>
	/// Draws one row per Sides entry, up to MaxSides. Row 0 hides Add1, so its first slot cannot be
	/// picked here; uids absent from NazwyByID give a null label.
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
					g.Find("Add1").gameObject.SetActive(false);
				}
				
				int uid2 = (int)X[1];
				string n2 = (string)NazwyByID[uid2];
				g.Find("Name2").GetComponent<UILabel>().text = n2;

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

	public void BT_Submit()
	{
		Submit( true );
	}

	/// <summary>
	/// Players must hold a whole number, or int.Parse throws and nothing is sent. Index 5 carries
	/// the add flag: false from PopUpBtClick, true from BT_Submit.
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
		p.Add( "FriendlyFightsAddKlub" );
		p.Add( PostRow );
		p.Add( Sides );
		
		Send( p, true );		
	}
}
