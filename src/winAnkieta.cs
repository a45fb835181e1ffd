/*
 * Poll window. Open builds a menu of polls and up to four answer rows for the current poll from
 * Da[2], and decides for each row whether its checkbox and tick mark show. Ticking a checkbox
 * stores its option number on the send button. BT_SEND then sends the poll and option ids, while
 * BT_MENU requests another poll with option 0.
 */
using System.Collections;
using UnityEngine;

public class winAnkieta : WIN
{
	public Transform MenuGrid;
	public Transform MenuRowPrefab;
	public Transform Grid;
	public Transform RowPrefab;

	protected bool isAfterUpdateData = false;

	public winAnkieta ()
	{

	}

	public override void Open (ArrayList Da)
	{

		RowPrefab.gameObject.SetActive (false);
		CleanGrid (Grid);

		// Da[2] holds the menu list, each entry [id, title], and a 17-value vote array read below.
		var da = (ArrayList)Da [2];

		var menula = (ArrayList)da [0];
		var vote = (ArrayList)da [1];						
		
		MenuRowPrefab.gameObject.SetActive (false);
		
			CleanGrid (MenuGrid);
			for (var menuit=0; menuit<menula.Count; menuit++) {

				ArrayList menudata = (ArrayList)menula [menuit];
				
				int menuid = (int)menudata [0];
				string menutitle = (string)menudata [1];
				
				var MenuItemgo = Add2Grid (MenuGrid, MenuRowPrefab);
				STT (MenuItemgo, "Label", menutitle);
				// The row is named with the poll id so BT_MENU can parse it back from the hovered
				// row.
				MenuItemgo.name = menuid.ToString ();
			}
			
			string stitle = (string)vote [0];
			int id = (int)vote [1];
			string sstart = (string)vote [2];
			string stop = (string)vote [3];
			string s_q = (string)vote [4];
			string s_op1 = (string)vote [5];
			string s_op2 = (string)vote [6];
			string s_op3 = (string)vote [7];
			string s_op4 = (string)vote [8];
			int tokenyOp1 = (int)vote [9];
			int tokenyOp2 = (int)vote [10];
			int tokenyOp3 = (int)vote [11];
			int tokenyOp4 = (int)vote [12];
			// When oid is 0 no row gets a tick from it. When viewer is 1, winner picks the row
			// that gets the green tick.
			int viewer = (int)vote [13];
			int winner = (int)vote [14];
			int oid = (int)vote [15];
			bool canVote = ((int)vote [16] == 1);
		
		Debug.Log ("canVote: " + canVote);
		
			ST ("Msg", stitle);
			ST ("Stop", stop);
			ST ("Pytanie", s_q);
		
			// An empty answer text skips the row, so a poll can show fewer than four options.
			if (s_op1 != string.Empty) {
				var ItemOp1 = Add2Grid (Grid, RowPrefab);
				STT (ItemOp1, "Odpowiedz", s_op1);
				Transform cb1 = ItemOp1.Find ("Checkbox");
				// The checkbox is renamed to its option number, which CheckBoxChange copies into
				// the send button's oid label.
				cb1.transform.name = "1";
				STT (ItemOp1, "Tokeny", "" + tokenyOp1 + " {Tokeny}");
				// The checkbox shows only with viewer 0, oid 0 and canVote all holding.
				cb1.gameObject.SetActive (viewer == 0 && oid == 0 && canVote);
			
				Transform pt1 = ItemOp1.Find ("Ptaszek");
				pt1.gameObject.SetActive (oid == 1);
			
				// In viewer mode the tick shows for the picked or the winning option: green for
				// the winner even when it was also picked, red otherwise. For example, oid 2 with
				// winner 3 gives a red tick on option 2 and a green one on option 3.
				if (viewer == 1) {
				
					if (oid == 1 || winner == 1) {
						pt1.gameObject.SetActive (true);
						UISprite uis = pt1.GetComponent<UISprite> ();
						if (winner == 1) {
							uis.color = Color.green;
						} else {												
							uis.color = Color.red;
						}
					}
				
				}
			}
			
			if (s_op2 != string.Empty) {
				var ItemOp2 = Add2Grid (Grid, RowPrefab);
				STT (ItemOp2, "Odpowiedz", s_op2);
				Transform cb2 = ItemOp2.Find ("Checkbox");
				cb2.transform.name = "2";
				STT (ItemOp2, "Tokeny", "" + tokenyOp2 + " {Tokeny}");
				cb2.gameObject.SetActive (viewer == 0 && oid == 0 && canVote);
				
				Transform pt2 = ItemOp2.Find ("Ptaszek");
				pt2.gameObject.SetActive (oid == 2);
				
				if (viewer == 1) {
					if (oid == 2 || winner == 2) {
						pt2.gameObject.SetActive (true);
						UISprite uis = pt2.GetComponent<UISprite> ();
						if (winner == 2) {
							uis.color = Color.green;
						} else {												
							uis.color = Color.red;
						}
					}
				}
			}
		
			if (s_op3 != string.Empty) {
				var ItemOp3 = Add2Grid (Grid, RowPrefab);
				STT (ItemOp3, "Odpowiedz", s_op3);
				Transform cb3 = ItemOp3.Find ("Checkbox");
				cb3.transform.name = "3";
				STT (ItemOp3, "Tokeny", "" + tokenyOp3 + " {Tokeny}");
				cb3.gameObject.SetActive (viewer == 0 && oid == 0 && canVote);
				
				Transform pt3 = ItemOp3.Find ("Ptaszek");
				pt3.gameObject.SetActive (oid == 3);
				
				if (viewer == 1) {
					if (oid == 3 || winner == 3) {
						pt3.gameObject.SetActive (true);
						UISprite uis = pt3.GetComponent<UISprite> ();
						if (winner == 3) {
							uis.color = Color.green;
						} else {												
							uis.color = Color.red;
						}
					}
				}
			}
			
			if (s_op4 != string.Empty) {
				var ItemOp4 = Add2Grid (Grid, RowPrefab);
				STT (ItemOp4, "Odpowiedz", s_op4);
				Transform cb4 = ItemOp4.Find ("Checkbox");
				cb4.transform.name = "4";
				STT (ItemOp4, "Tokeny", "" + tokenyOp4 + " {Tokeny}");
				cb4.gameObject.SetActive (viewer == 0 && oid == 0 && canVote);
				
				Transform pt4 = ItemOp4.Find ("Ptaszek");
				pt4.gameObject.SetActive (oid == 4);
				
				if (viewer == 1) {
					if (oid == 4 || winner == 4) {
						pt4.gameObject.SetActive (true);
						UISprite uis = pt4.GetComponent<UISprite> ();
						if (winner == 4) {
							uis.color = Color.green;
						} else {												
							uis.color = Color.red;
						}
					}
				}
			}
			
			// Send button carries the poll id in a hidden label; the chosen option goes to its
			// "oid" label, which starts at 0 (none) for each poll.
			transform.Find ("btSend").gameObject.SetActive (viewer == 0 && oid == 0 && canVote);
			transform.Find ("btSend").Find ("aid").GetComponent<UILabel> ().text = id.ToString ();
			transform.Find ("btSend").Find ("oid").GetComponent<UILabel> ().text = "0";
			
		isAfterUpdateData = true;
	}

	void Update ()
	{
		// Reposition runs from the next Update, once, however many Opens came before it.
		if (isAfterUpdateData) {
			AfterUpdateData ();
			isAfterUpdateData = false;
		}
	}

	public void AfterUpdateData ()
	{
		UIGrid grid = Grid.GetComponent<UIGrid> ();
		grid.Reposition ();
	}

	public void CheckBoxChange ()
	{
		UIToggle UIT = UIToggle.current;
		Transform T = UIT.transform;
		// Only a toggle turning on writes its name; turning one off leaves the last chosen option
		// in place.
		if (UIT.value) {
			transform.Find ("btSend").Find ("oid").GetComponent<UILabel> ().text = T.name;
		}
	}

	public void BT_MENU ()
	{
		// The hovered object is a menu row, whose name is the poll id set in Open.
		Transform T = UICamera.hoveredObject.transform;
		var strid = T.name;
		var id = int.Parse (strid);

		// The message is "Ankieta", the poll id and option 0, sent with MainServerForce true.
		ArrayList D = new ArrayList ();
		D.Add ("Ankieta");
		D.Add (id);
		D.Add (0);
		Send (D, true);

	}

	/// <summary>
	/// Reads ids from the hovered send button; with no option picked the oid label holds 0, as
	/// BT_MENU sends.
	/// </summary>
	public void BT_SEND () {
	
		Transform T = UICamera.hoveredObject.transform;
		var stridQ = T.Find ("aid").GetComponent<UILabel> ().text;
		var idQ = int.Parse (stridQ);
		var stridO = T.Find ("oid").GetComponent<UILabel> ().text;
		var idO = int.Parse (stridO); 

		// Same message shape as BT_MENU, now carrying the chosen option id.
		ArrayList D = new ArrayList ();
		D.Add ("Ankieta");
		D.Add (idQ);
		D.Add (idO);
		Send (D, true);

	}

}
