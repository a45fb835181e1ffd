/*
 * Builds a tournament window from the payload's third element. A state code of 1 shows the join
 * button and 2 shows the joined marker. A next-world entry (id, host, port) fills the enter button
 * and connects at once when both id and host are non-empty. A countdown and a grid of past items
 * follow. Grid layout waits for the next Update, and the window reopens itself through the
 * controller when the countdown ends.
 */
using UnityEngine;
using System;
using System.Collections;

public class winTDMTournament : WIN {
    public Transform Grid;
	public Transform ItemPrefab;

	protected bool isAfterUpdateData = false;

	public winTDMTournament() {}
	
	public override void Open(ArrayList Da) {

		ItemPrefab.SetActive(false);

		var I 			= (ArrayList)Da[2];
		var state 		= (string)	 I[0];
		var STATE 		= (int)	     I[1];
		
		var NEXT		= (ArrayList)I[2];
		var TIME		= (int)		 I[3];
		var TOURNAMENT  = (int)		 I[4];
		
		var ITEMS		= (ArrayList)I[5];
		
		var ADD_OPEN     = (STATE == 1);
		winGO.transform.Find("btAdd").gameObject.SetActive(ADD_OPEN);
		
		var ADD_ADDED     = (STATE == 2);
		winGO.transform.Find("Added").gameObject.SetActive(ADD_ADDED);

		var WID		= (string)NEXT[0];
		var HOST	= (string)NEXT[1];
		var PORT	= (int)NEXT[2];
		
		// A world counts as available only when both id and host are non-empty; the port is not
		// checked.
		var WORLD   = (WID != string.Empty && HOST != string.Empty);
		
		winGO.transform.Find("btEnter").gameObject.SetActive(WORLD);
		winGO.transform.Find("btEnter").Find("wid").GetComponent<UILabel>().text   = WID;
		winGO.transform.Find("btEnter").Find("host").GetComponent<UILabel>().text  = HOST;
		winGO.transform.Find("btEnter").Find("port").GetComponent<UILabel>().text  = PORT.ToString();
		
		winGO.transform.Find("TimeToNextRound").GetComponent<DayTimeCounter>().Set(TIME);

		if (WORLD) {
			WorldEnter(HOST,PORT.ToString(),WID);
		}
		
		CleanGrid(Grid);
		
		var C2 = ITEMS.Count;
		for(var i=0;i<C2;++i) {
			var TI		= (ArrayList)ITEMS[i];
			
			var DATE	= (string)TI[0];
			var MAPICO	= (string)TI[1];
			var MAPNAME	= (string)TI[2];
			
			var O 	= Add2Grid(Grid,ItemPrefab);
			STT(O,"Name",MAPNAME);
			STT(O,"Date",DATE);
			SetSprite(O,"Img","Map_"+MAPICO);
		}
		
		// Repositioning is deferred to the next Update through this flag rather than run here.
		isAfterUpdateData = true;	
	}
	
	void Update () {
		if (isAfterUpdateData) {
			AfterUpdateData();
			isAfterUpdateData = false;
		}
	}
	
	
	public void DayTimeCounterEnd() {
		GUIWC.OnClickWinTDMTournamentOpen();
	}
	
	public void AfterUpdateData() {
		UIGrid G 		= Grid.GetComponent<UIGrid>();      
		G.Reposition();
	}
	
	public void BT_ADD() {
		GUIWC.OnClickWinTDMTournament("Add");
	}

	/// <summary>
	/// Reads the target from the labels under the hovered button, so it depends on Open having
	/// written wid, host and port there; WorldEnter parses the port text.
	/// </summary>
	public void BT_WorldEnter() {
		var O 		= UICamera.hoveredObject.transform;
		
		var WID		= O.Find("wid").GetComponent<UILabel>().text;
		var HOST	= O.Find("host").GetComponent<UILabel>().text;
		var sPORT	= O.Find("port").GetComponent<UILabel>().text;
		
		WorldEnter(HOST,sPORT,WID);
	}

	public void WorldEnter(string HOST,string sPORT,string wid) {

		GUIWC.CloseAllWindows();
		var	PORT = Int32.Parse(sPORT);
		UC.ConnectW(HOST,PORT,wid);

	}
}
