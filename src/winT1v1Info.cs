/*
 * Writes each row of the payload's third element into one label as "uid - name", one row per line,
 * with no trailing newline.
 */
using UnityEngine;
using System.Collections;

public class winT1v1Info : WIN {

	public UILabel uilMsg;
	public winT1v1Info() {}
	
	public override void Open(ArrayList Da) {
		var Tab				= (ArrayList)Da[2];
		var l_Tab			= Tab.Count;
		uilMsg.text			= string.Empty;
		for (var i=0;i<l_Tab;++i) {
			var row				= (ArrayList)Tab[i];

			var uid				= (string)row[0];
			var name			= (string)row[1];
			uilMsg.text			+= string.Format("{0} - {1}", uid, name);
			if (i+1 < l_Tab) {
				uilMsg.text		+= "\n";
			}
		}
	}
}
