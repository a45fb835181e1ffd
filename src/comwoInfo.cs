/*
 * Spawns one world object from a received description. The payload is parsed into a woInfo, and
 * any object already using its WID is removed first. Objects whose parent is not yet known are
 * dropped. Nothing is spawned until the local player exists, and the player's own record sets Me
 * on the way. The Type code then picks a Spawner method, or for types 11 and 12 places the
 * CTFSystem flags and bases directly.
 */
using System.Collections;
using UnityEngine;

public class comwoInfo : COM {
	/// <summary>
	/// The Spawner is looked up once and cached across calls; while none exists, every command
	/// returns early.
	/// </summary>
	private static Spawner SPAWNER;

	public override void Execute(NetworkConnection nc, ArrayList D) {
		woInfo woi = woInfo.getFromCOM(D);
		if (comwoInfo.SPAWNER == null) {
			comwoInfo.SPAWNER = Spawner.getInstance();
		}
		if (comwoInfo.SPAWNER == null) {
			return;
		}
		// A duplicate WID replaces the old object, which is handed to TimeToDie before the new one
		// is spawned.
		if (Spawner.existWO(woi.WID)) {
			Debug.LogError("COM woINFO WO EXIST " + woi.WID);
			comwoInfo.SPAWNER.TimeToDie(woi.WID);
		}
		// A parent id of 0 or less means no parent.
		if (woi.ParentWID > 0 && !Spawner.existWO(woi.ParentWID)) {
			Debug.LogWarning("woInfo return: woi.ParentWID");
			return;
		}
		// This runs before the Me.exist test, so the player's own record can pass it.
		if (Me.UID == woi.UID) {
			Me.set(woi);
		}
		if (!Me.exist()) {
			Debug.LogWarning("woInfo return: Me.exist() == false");
			return;
		}
		if (woi.Type == 1 || woi.Type == 2) {
			comwoInfo.SPAWNER.SpawnFighter(woi, D);
		} else if (woi.Type == 3) {
			comwoInfo.SPAWNER.SpawnDestroyObject(woi, D);
		} else if (woi.Type == 4) {
			comwoInfo.SPAWNER.SpawnDragObject(woi, D);
		} else if (woi.Type == 0) {
			comwoInfo.SPAWNER.SpawnGameObject(woi, D);
		} else if (woi.Type == 10) {
			comwoInfo.SPAWNER.SpawnSkrzynkaObject(woi, D);
		} else if (woi.Type == 11) {
			// For types 11, 13, 14, 15 and 20, D[1] must be a list whose first element is a
			// string.
			ArrayList arrayList = (ArrayList)D[1];
			string text = (string)arrayList[0];
			Say(string.Concat(new object[]
			{
				"Flaga: ",
				woi.SideID,
				", woi.ParentWID: ",
				woi.ParentWID,
				", pos: ",
				woi.Pos
			}));
			if (woi.SideID == 1) {
				CTFSystem.getInstance().flagBlue.name = woi.WID.ToString();
				CTFSystem.getInstance().flagBlue.GetComponent<FlagController>().showFlag();
				// A carried flag is untagged and attached to its parent; a free flag is tagged
				// "Flag", detached and moved to the sent position.
				if (woi.ParentWID != 0) {
					CTFSystem.getInstance().flagBlue.tag = "Untagged";
					CTFSystem.getInstance().flagBlue.GetComponent<FlagController>().setParent(woi.ParentWID);
				} else {
					CTFSystem.getInstance().flagBlue.tag = "Flag";
					CTFSystem.getInstance().flagBlue.GetComponent<FlagController>().unsetParent();
					CTFSystem.getInstance().flagBlue.position = woi.Pos;
				}
			}
			if (woi.SideID == 2) {
				CTFSystem.getInstance().flagRed.name = woi.WID.ToString();
				CTFSystem.getInstance().flagRed.GetComponent<FlagController>().showFlag();
				if (woi.ParentWID != 0) {
					CTFSystem.getInstance().flagRed.tag = "Untagged";
					CTFSystem.getInstance().flagRed.GetComponent<FlagController>().setParent(woi.ParentWID);
				} else {
					CTFSystem.getInstance().flagRed.tag = "Flag";
					CTFSystem.getInstance().flagRed.GetComponent<FlagController>().unsetParent();
					CTFSystem.getInstance().flagRed.position = woi.Pos;
				}
			}
		} else if (woi.Type == 12) {
			Debug.Log("Baza: " + woi.SideID);
			// Side 1 sets the blue base and side 2 the red one; other sides change nothing.
			if (woi.SideID == 1) {
				CTFSystem.getInstance().BaseBlue.name = woi.WID.ToString();
				CTFSystem.getInstance().BaseBlue.tag = "Base";
				CTFSystem.getInstance().BaseBlue.position = woi.Pos;
			}
			if (woi.SideID == 2) {
				CTFSystem.getInstance().BaseRed.name = woi.WID.ToString();
				CTFSystem.getInstance().BaseRed.tag = "Base";
				CTFSystem.getInstance().BaseRed.position = woi.Pos;
			}
		} else if (woi.Type == 13) {
			Vector3 pos = woi.Pos;
			ArrayList arrayList = (ArrayList)D[1];
			string text = (string)arrayList[0];
			string text2 = (string)arrayList[1];
			comwoInfo.SPAWNER.SpawnWorldEnter(D, woi.WID, pos, text2);
		} else if (woi.Type == 14) {
			ArrayList arrayList = (ArrayList)D[1];
			string text = (string)arrayList[0];
			string flagModelName = (string)arrayList[1];
			Debug.Log("Spawn FLAG:" + flagModelName);
			comwoInfo.SPAWNER.SpawnFlag(woi.WID, woi.Pos, flagModelName);
		} else if (woi.Type == 15) {
			ArrayList arrayList = (ArrayList)D[1];
			string text = (string)arrayList[0];
			string sprayObjectName = (string)arrayList[1];
			comwoInfo.SPAWNER.SpawnBarSpray(woi, D);
		} else if (woi.Type == 16) {
			// Types 16 and 17 take the same path.
			comwoInfo.SPAWNER.SpawnSpray(woi, D);
		} else if (woi.Type == 17) {
			comwoInfo.SPAWNER.SpawnSpray(woi, D);
		} else if (woi.Type == 20) {
			ArrayList arrayList = (ArrayList)D[1];
			string itemName = (string)arrayList[0];
			comwoInfo.SPAWNER.SpawnLootObject(D, woi.WID, itemName, woi.Pos, woi.Rot);
		}
    else if (woi.Type == 22) {
			comwoInfo.SPAWNER.SpawnTuret(woi, D);
		}
	}
}
