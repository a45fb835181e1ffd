/*
 * Shows the emote slot panel. Open reads a world flag, a remaining time in milliseconds and the
 * image for each slot. Every frame, Update counts that time down, writes it to TimeCounter, and
 * marks all slots unavailable while time remains or while the world flag is false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class winEmotesPanel : WIN
{
	public UILabel TimeCounter;
	private float TimeLeft = 0;

	private Dictionary<int, uiEmotesSlot> SLOTS = new Dictionary<int, uiEmotesSlot>();

	bool WorldCanUseEmotes = true;
	private void Awake()
	{
		GetSlots();
	}
	private void GetSlots()
	{
		// Both Awake and Open call this, so the guard fills the map only once.
		if (SLOTS.Count > 0)
			return;

		Component[] cc = transform.GetComponentsInChildren<uiEmotesSlot>();
		
		foreach (uiEmotesSlot c in cc)
			SLOTS.Add(c.nrSlot, c);
	}
	public override void Open(ArrayList D)
	{
		GetSlots();

		ArrayList DA = (ArrayList)D[2];
		ArrayList DS = (ArrayList)D[3];

		WorldCanUseEmotes = (bool)DA[0];

		// Milliseconds become seconds; for example, 2500 becomes 2.5.
		TimeLeft = ((int)DA[1])/1000f;

		for(int i=0; i<DS.Count; i++)
		{
			ArrayList aS = (ArrayList)DS[i];
			int slot = (int)aS[0];
			string image = (string)aS[1];
			if(SLOTS.ContainsKey(slot))
			{
				uiEmotesSlot ss = SLOTS[slot];
				ss.setTexture(image);
			}
		}
	}


	private void Update()
	{
		UpdateUnAvailAble();


		// The label is cleared every frame, so it stays empty once the countdown ends.
		TimeCounter.text = "";

		if (TimeLeft <= 0)
			return;
        
		TimeLeft -= UnityEngine.Time.deltaTime;
		int sec = (int)TimeLeft;

		if(TimeCounter != null)
			TimeCounter.text = cTime.TimeLeft2String(TimeLeft, true);
		
	}


	private void UpdateUnAvailAble()
	{
		bool locked = false;

		if (TimeLeft <= 0)
			locked = false;
		else
			locked = true;

		if (WorldCanUseEmotes == false)
			locked = true;

		foreach (KeyValuePair<int, uiEmotesSlot> aS in SLOTS)
		{
			aS.Value.ShowUnAvailAble(locked);
		}
	}
}
