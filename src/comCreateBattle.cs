/*
 * Logs the result of creating a battle: the battle ID in D[1] on success, an error line otherwise.
 */
using System.Collections;
using UnityEngine;

public class comCreateBattle : COM
{

	public comCreateBattle()
	{
	}

	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		bool isBattleCreated = (bool)D[0];

		if (isBattleCreated) {
			// D[1] is read only when D[0] reports success.
			string BattleID = (string)D[1];
			Say("CreateBattle: " + BattleID);
		}
		else {
			Say("CreateBattle Error");
		}
	}
}
