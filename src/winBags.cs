/*
 * Star-bag window. Da[2] gives stars collected, stars required and the number of bags. Open adds
 * one row per bag, and each row's button is named "btGet<i>" so BT_GET can parse the bag number
 * and send ["Bags", number].
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class winBags : WIN
{
    public Transform Grid;
	public Transform RowPrefab;
    protected bool isAfterUpdateData;
	public override void Open(System.Collections.ArrayList Da)
	{
        CleanGrid(Grid);

        System.Collections.ArrayList D = (System.Collections.ArrayList)Da[2];
		int Stars = (int)D [0]; 
	    int Max_Stars = (int)D[1];
		int Max = (int)D[2];

        ST("Stars", "{lng_StarsCollected}: [f1c40f]" + Stars + " / " + Max_Stars + "[-] {Star}");

        for (int i = 1; i <= Max; i++)
		{
            Transform rowTR = Add2Grid (Grid, RowPrefab);
			rowTR.name = "Bag" + i.ToString ();
			// The same test applies to every row: with 7 of 10 stars, all rows show "off"; with 10
			// of 10, all show their button.
			bool canGet = Stars >= Max_Stars;
			Transform btTR =rowTR.Find ("bt");btTR.name = "btGet" + i.ToString ();

			rowTR.gameObject.SetActive (true);

	  		btTR.gameObject.SetActive (canGet);
			rowTR.Find ("off").gameObject.SetActive (!canGet);
		}
		RowPrefab.gameObject.SetActive (false);
		// Update consumes this flag on the next frame and repositions the grid once the new rows
		// exist.
		isAfterUpdateData = true;
	}
    void Update () {
		if (isAfterUpdateData) {
			AfterUpdateData ();
			isAfterUpdateData = false;
		}
	}
    public void AfterUpdateData()
	{
		UIGrid uIG = Grid.GetComponent<UIGrid> ();
		uIG.Reposition ();
	}
    public void BT_GET()
	{
		string tname = UICamera.hoveredObject.transform.name;
		// "btGet3" becomes "3" and is sent as the integer 3; Convert.ToInt32 throws if any other
		// text remains.
		string sBag = Regex.Replace(tname,"btGet",string.Empty);
		int bag = System.Convert.ToInt32(sBag);
		System.Collections.ArrayList request = new System.Collections.ArrayList();
		request.Add("Bags");request.Add(bag);
		Send(request,true);
	}
}
