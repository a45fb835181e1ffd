/*
 * Shows a waiting time string from the data in the Time element.
 */
using UnityEngine;
using System.Collections;

public class winSojuszDelWait : WIN {
	
	public winSojuszDelWait(){
		
	}
	
	public override void Open(ArrayList Da) {
		ArrayList L = (ArrayList)Da[2];
		string Time = (string)L[0];
		ST("Time", Time);
	}

}
