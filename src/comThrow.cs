/*
 * Handles a throw. It reads eight fields from D, finds the thrower and plays its attack, then
 * moves the Spawner to the thrower's pose. When an item name is given, it also starts the
 * throw-object coroutine.
 */
using System.Collections;
using UnityEngine;

public class comThrow : COM
{
	public override void Execute(NetworkConnection nc, ArrayList D)
	{
		int WID = (int)D[0];
		int ThrownWID = (int)D[1];
		int TargetWID = (int)D[2];
		int AttackID = (int)D[3];
		string ItemName = (string)D[4];
		float OffsetSpeed = (float)D[5];
		Vector3 landingPos = (Vector3)D[6];
		int animTime = (int)D[7];
		Spawner instance = Spawner.getInstance();
		// Nothing happens without a Spawner, an active level or a known thrower.
		if (instance == null)
		{
			return;
		}
		if (!instance.LevelActive())
		{
			return;
		}
		woInfo thrower = Spawner.getWO(WID);
		if (thrower == null)
		{
			return;
		}
		if ((bool)thrower.SA)
		{
			thrower.SA.SetAttack(AttackID);
		}
		instance.transform.rotation = thrower.transform.rotation;
		instance.transform.position = thrower.transform.position;
		// animTime is in milliseconds, so 600 becomes a 0.6-second delay.
		float fireTime = (float)animTime / 1000f;
		float height = 1.5f;
		switch (AttackID)
		{
		case 11:
			height = 1.5f;
			break;
		case 17:
			height = 3f;
			break;
		}
		// The throw starts 0.4 units ahead of the thrower and height units up, e.g. 3 units for
		// AttackID 17 and 1.5 for anything else.
		Vector3 start = thrower.transform.position + thrower.transform.forward * 0.4f + new Vector3(0f, height, 0f);
		// With an empty name, the attack and the Spawner's move still take effect.
		if (ItemName != string.Empty)
		{
			instance.StartCoroutine(instance.SpawnThrowObject(D, ThrownWID, WID, TargetWID, start, ItemName, OffsetSpeed, landingPos, fireTime));
		}
	}
}
