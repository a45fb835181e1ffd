using System.Collections;
using UnityEngine;

public class comThrow : COM
{
	public override void Execute(NetworkConnection nc, ArrayList D)
	{
		// D holds eight values in a fixed order and each cast must match the type the server sent,
		// or Execute throws InvalidCastException.
		int WID = (int)D[0];
		int ParentWID = (int)D[1];
		int SlotNr = (int)D[2];
		int Param1 = (int)D[3];
		string ItemName = (string)D[4];
		float OffsetSpeed = (float)D[5];
		Vector3 offset = (Vector3)D[6];
		int animTime = (int)D[7];
		Spawner instance = Spawner.getInstance();
		if (instance == null)
		{
			return;
		}
		if (!instance.LevelActive())
		{
			return;
		}
		woInfo wO = Spawner.getWO(WID);
		if (wO == null)
		{
			return;
		}
		if ((bool)wO.SA)
		{
			wO.SA.SetAttack(Param1);
		}
		instance.transform.rotation = wO.transform.rotation;
		instance.transform.position = wO.transform.position;
		// animTime arrives in milliseconds, so 250 becomes a fireTime of 0.25 seconds.
		float fireTime = (float)animTime / 1000f;
		float num = 1.5f;
		switch (Param1)
		{
		case 11:
			num = 1.5f;
			break;
		case 17:
			num = 3f;
			break;
		}
		// The throw starts 0.4 units ahead of the thrower and num units up, e.g. 3 units for
		// Param1 17 and 1.5 for anything else.
		Vector3 start = wO.transform.position + wO.transform.forward * 0.4f + new Vector3(0f, num, 0f);
		// An empty ItemName still plays the attack animation but spawns no object.
		if (ItemName != string.Empty)
		{
			instance.StartCoroutine(instance.SpawnThrowObject(D, ParentWID, WID, SlotNr, start, ItemName, OffsetSpeed, offset, fireTime));
		}
	}
}
