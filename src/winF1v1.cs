/*
 * Reads the text of the Nick child's label, passes it to GUIWindowsCtrl.OnClickWinF1v1 with "Add",
 * and then closes the window.
 */
using UnityEngine;
using System.Collections;

public class winF1v1 : WIN
{
	public override void Open(ArrayList Da)
	{
		string LEVEL = "";

		ArrayList D = null;
		if (Da.Count > 2)
			D = (ArrayList)Da[2];
		if (D != null && D.Count > 0)
			LEVEL = (string)D[0];
	}

	public void SendAddNick()
	{
		string name = transform.Find("Nick").GetComponentInChildren<UILabel>().text;

		GUIWindowsCtrl guiWC = GUIWindowsCtrl.getInstance();
		guiWC.OnClickWinF1v1("Add", new ArrayList() { name });

		CloseNow();
	}
}
