/*
 * Edits one friendly-fight entry whose sides are filled with picks requested through a popup of
 * type Kraj. Open reads the window data into popups, the player count, the side names and the
 * Sides list of uid pairs, then draws the grid. BT_ADD stores the clicked row and slot,
 * PopUpBtClick fills that slot from the popup result, and each pick redraws the grid and sends the
 * state with add false; BT_Submit sends it with add true. The map popup, MapsConfig and CurentMap
 * must stay in the same order for the map id and player limit to match the selected label.
 */
using UnityEngine;
using Hashtable = System.Collections.Hashtable;

using System.Collections;
using System.Collections.Generic;

using System.Text.RegularExpressions;

public class winFriendlyFightsAddKraj : WIN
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

	Hashtable NazwyByID = new Hashtable();
	#region params	

	/// <summary>
	/// Row cap from Config[0]; PopUpBtClick appends no rows past it and UpdateSides draws no more.
	/// </summary>
	int MaxSides;

	Hashtable MapsConfig;
	int CurentMap;
	string CurentMapID;
	string CurDate;
	/// <summary>
	/// Each entry is [uid of slot 1, uid of slot 2]; 0 marks an empty slot.
	/// </summary>
	ArrayList Sides;
	/// <summary>
	/// Set by BT_ADD and consumed by the next PopUpBtClick; iSide is 0 or 1.
	/// </summary>
	int iRow;
	int iSide;

	UIInput Side1;
	UIInput Side2;
	#endregion
	public override void Open(ArrayList Da)
	{
		AddRowPrefab.gameObject.SetActive(false);

		MapsConfig = new Hashtable();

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
		
		// PostRow fields: 0 date, 1 map id, 2 players, 3 and 4 side names, 5 whether submitting is
		// allowed, which shows or hides BT_Submit.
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
			// Label example: an untranslated name Forest with zone Z and limit 10 gives "Forest
			// (Z, 10)".
			map["Name"] = mname0 + string.Format( " ({0}, {1})", zone, maxplayer ); 
			map["MaxPlayer"] = maxplayer;
			
			items2.Add( map["Name"] );
			// The position comes from IndexOf, which finds the first equal label, so duplicate
			// labels collapse into one MapsConfig entry.
			int index = items2.IndexOf( map["Name"] );
			map["index"] = index;

			MapsConfig[index] = map;

			if( CurentMapID == mid ) 
			{
				CurentMapID = mid;
				CurentMap = index;
			}
		}

		Hashtable cmap = (Hashtable)MapsConfig[CurentMap];
		List<string> items3 = FillPopupList( SelectMap, items2, ( string )cmap[ "Name" ] );

		// MapsConfig and CurentMap are set by now, which UpdatePlayers needs to read the limit.
		UpdatePlayers();
		UpdateSides();
	}
	
	public void DateChange()
	{		
		CurDate = SelectDate.value;
	}
	/// <summary>
	/// The popup items come from items2 in the same order as MapsConfig keys, so the label's
	/// position is the map's key. The count is reset to the new map's maximum and any error is
	/// ignored.
	/// </summary>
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
	/// Clamps Players to 1..limit: with limit 6, "9" and "-1" become "6". A focused empty field or
	/// a non-number throws in int.Parse and is left unchanged.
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
			// Appends an empty row only while below MaxSides and only when the last row has a
			// pick, so at most one trailing empty row exists.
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
		UpdateSides();
		Submit( false );
	}

	public void BT_ADD()
	{		
		try
		{
			// Uses the hovered object as the clicked Add1 or Add2 button; stripping "Add" and
			// subtracting 1 gives slot 0 or 1, and the parent row's name gives the Sides index.
			Transform t = UICamera.hoveredObject.transform;
			string name = t.name;
			string x = Regex.Replace( name, "Add", string.Empty );
			iRow = int.Parse( t.parent.name );
			iSide = int.Parse( x ) - 1;

			ArrayList p = new ArrayList();
			p.Add( "PopUpSelect" );
			p.Add( "Kraj" );
			p.Add( transform.name );	// sender
			Send( p, true );			
		}
		catch (System.Exception ex)
		{
			UnityEngine.Debug.LogError(ex);
		}
	}
	/// <summary>
	/// Clears and rebuilds the grid; row 0 is always drawn and later rows only while Sides has
	/// them. Row 0 hides its Add1 button.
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

				// Empty side-name inputs take the first row's names after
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
		// Lets the NGUI grid lay out the new rows on its next update.
		Grid.repositionNow = true;
	}

	public void BT_Submit()
	{
		Submit( true );
	}

	/// <summary>
	/// Sends the command name, a row in the PostRow layout with the add flag at index 5, and the
	/// Sides list. Players must parse as an int, or nothing is sent.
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
		p.Add( "FriendlyFightsAddKraj" );
		p.Add( PostRow );
		p.Add( Sides );
		
		Send( p, true );		
	}
}
