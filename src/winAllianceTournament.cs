/*
 * Shows an alliance tournament. Open unpacks the data at Da[2], chooses which buttons show, and
 * fills the entry button's hidden labels with world name, host and port. It then passes the round
 * time to the TimeToNextRound counter and rebuilds the row grid. Pressing the entry button reads
 * those labels back to connect.
 */
using System.Collections;
using UnityEngine;


public class winAllianceTournament : WIN
{
	public Transform Grid;
	public Transform ItemPrefab;

	protected bool isAfterUpdateData = false;

	public winAllianceTournament ()
	{

	}

	public override void Open (ArrayList Da)
	{
		ItemPrefab.SetActive(false);

		var da = (ArrayList)Da [2];
		var serv = (string)da [0];
		var status = (int)da [1];
		var tournament = (ArrayList)da [2];
		var tTime = (int)da [3];
		var order = (int)da[4];
		var list = (ArrayList)da[5];

		// Status 1 shows the add button and 2 shows the added marker; any other value hides both.
		var bool_show_add = (status == 1);
		winGO.transform.Find ("btAdd").gameObject.SetActive (bool_show_add);
		var bool_show_added = (status == 2);
		winGO.transform.Find ("Added").gameObject.SetActive (bool_show_added);

		string idName = (string)tournament [0];
		string idHost = (string)tournament [1];
		int idPort = (int)tournament [2];
		// Both name and host must be non-empty for the entry button to show, but its labels are
		// filled either way.
		var bool_show_enter = (idName != string.Empty && idHost != string.Empty);
		winGO.transform.Find ("btEnter").gameObject.SetActive (bool_show_enter);
		winGO.transform.Find ("btEnter").Find ("wid").GetComponent<UILabel> ().text = idName;
		winGO.transform.Find ("btEnter").Find ("host").GetComponent<UILabel> ().text = idHost;
		winGO.transform.Find ("btEnter").Find ("port").GetComponent<UILabel> ().text = idPort.ToString ();

		var dayTime = winGO.transform.Find ("TimeToNextRound").GetComponent<DayTimeCounter> ();
		dayTime.Set (tTime);

		CleanGrid (Grid);
		
		var cnt = list.Count;

		for (var i = 0; i < cnt; i++) {						
		
			ArrayList li = (ArrayList)list [i];
			string ldate = (string)li[0];
			string luser = (string)li[1];
			string lzone = (string)li[2];

			var Itemgo = Add2Grid(Grid, ItemPrefab);

			STT(Itemgo, "Name", lzone);
			STT(Itemgo, "Date", ldate);
		}

		isAfterUpdateData = true;
	}

	/// <summary>
	/// Open only raises the flag. The next Update calls Reposition once, so several Opens before it
	/// cause a single layout.
	/// </summary>
	void Update ()
	{
		if (isAfterUpdateData) {
			AfterUpdateData ();
			isAfterUpdateData = false;
		}
	}

	#region Events

	public void DayTimeCounterEnd ()
	{
		GUIWC.OnClickWinAllianceTournamentOpen ();
	}

	#endregion
	
	public void AfterUpdateData ()
	{
		UIGrid grid = Grid.GetComponent<UIGrid> ();
		grid.Reposition ();
	}
	

	public void BT_ADD ()
	{
		GUIWC.OnClickWinAllianceTournament ("Add");
	}

	public void BT_WorldEnter ()
	{
		// The hovered object has to be btEnter itself, since its wid, host and port children are
		// read.
		var T = UICamera.hoveredObject.transform;
		var idName = T.Find ("wid").GetComponent<UILabel> ().text;
		var idHost = T.Find ("host").GetComponent<UILabel> ().text;
		var idPortS = T.Find ("port").GetComponent<UILabel> ().text;
		var idPort = int.Parse (idPortS);

		GUIWC.CloseAllWindows ();
		UC.ConnectW (idHost, idPort, idName);
	}
}
