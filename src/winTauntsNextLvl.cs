/*
 * Shows a taunt's translated name and its key. The numbers 1 to 5 map to Z, X, C, V and B, and
 * other numbers have no entry.
 */
using UnityEngine;
using System.Collections;

public class winTauntsNextLvl : WIN {
	public winTauntsNextLvl() {}
	
	public override void Open(ArrayList Da) {
		var B = (ArrayList)Da[2];
		var BT = (int)B[0];
		var els = BT.ToString();
		var keybord = new Hashtable();
		keybord[1] = "Z";
		keybord[2] = "X";		
		keybord[3] = "C";		
		keybord[4] = "V";		
		keybord[5] = "B";		
		
		ST("Name","{lng_Taunts"+els+"}");
		ST("Keybord",(string)keybord[BT]);
	}
}
