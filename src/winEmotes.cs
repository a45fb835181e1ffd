/*
 * Runs an emote window: Open turns the received lists into named sets and shows the textures
 * already placed in numbered drop slots. It then rebuilds the set popup and the grid of draggable
 * emotes for CurrentSet. The Next and Prev buttons and the popup all change CurrentSet and rebuild
 * the grid the same way. Dropping an emote on a slot, or pressing buy, sends a request through
 * Send. Init runs once, on the first Open, and each grid rebuild defers its reposition to the next
 * Update through isAfterUpdateData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class winEmotes : WIN
{
	public UIPopupList PopupSets;
	public Transform btNext;
	public Transform btPrev;
	public UIGrid EmotesGrid;
	public UIScrollView EmotesScroll;
	public uiEmoteDragAndDropItem PrefabEmote;
	public Transform BT_Buy;
	public UILabel BT_Buy_Text;
	public Transform Hint;

	/// <summary>
	/// Maps each uiEmoteDragContainer's nrSlot to the UITexture on the same object; Dictionary.Add
	/// throws if two containers share a slot number.
	/// </summary>
	private Dictionary<int, UITexture> SLOTS;

	string CurrentSet = "";

	Dictionary<string, Set> SETS = new Dictionary<string, Set>();

	bool isInited = false;
	/// <summary>
	/// The isInited guard keeps the onReposition handler from being attached twice and keeps
	/// SLOTS.Add from failing on keys it already holds.
	/// </summary>
	private void Init()
	{
		if (isInited == true)
			return;
		
		isInited = true;

		// Every grid reposition also resets the scroll view, so a rebuilt list starts at its top.
		EmotesGrid.onReposition += EmotesScroll.ResetPosition;

		SLOTS = new Dictionary<int, UITexture>();

		Component[] DropContainers = transform.GetComponentsInChildren<uiEmoteDragContainer>();

		foreach (uiEmoteDragContainer aContainer in DropContainers)
		{
			UITexture aTex = aContainer.GetComponent<UITexture>();
			SLOTS.Add(aContainer.nrSlot, aTex);
		}
		Debug.Log("INIT Emotes SLOTS.Count: " + SLOTS.Count);
	}

	public override void Open(ArrayList D)
	{
		// nie moge w Awake, bo textura moga za pozno dojsc
		Init();

		GUIWC.CloseWindow("winEmotesPanel");


		// Expected layout: D[2][0] is the current set name, D[3] holds entries of [name, inSet
		// count, canBuy, Pay, Cost], and D[4] holds entries of [slot number, texture name].
		ArrayList DA = (ArrayList)D[2];
		ArrayList D_SETS = (ArrayList)D[3];
		ArrayList D_SLOTS = (ArrayList)D[4];

		CurrentSet = (string)DA[0];

		SETS = new Dictionary<string, Set>();
		foreach (ArrayList E_SET in D_SETS)
		{
			Set aSet = new Set();
			aSet.Name = (string)E_SET[0];


			aSet.inSet = (int)E_SET[1];
			aSet.canBuy = (bool)E_SET[2];
			aSet.Pay = (string)E_SET[3];
			aSet.Cost = (int)E_SET[4];

			// Two sets with the same name make Add throw.
			SETS.Add(aSet.Name, aSet);
		}

		// The popup is filled first because UpdateSets looks up CurrentSet in PopupSets.items to
		// decide whether Prev and Next are shown.
		UpdatePopUpSets();
		UpdateSets();

		foreach (ArrayList E_SLOT in D_SLOTS)
		{
			int slot = (int)E_SLOT[0];
			string tex_name = (string)E_SLOT[1];

			// Slot numbers that have no container in this window are ignored.
			if (SLOTS.ContainsKey(slot) == false)
				continue;
			UITexture aTex = SLOTS[slot];

			if (aTex == null)
			{
				Debug.Log("COS JEBLO w winEmotes TEX==null :(");
				return;
			}
			Texture2D TEX = AssetsCtrl.get<Texture2D>("emotes", tex_name);
			if (TEX == null)
			{
				return;
			}
			aTex.mainTexture = TEX;
		}
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so childCount and the GetChild indexes stay
	/// valid for the whole loop.
	/// </summary>
	void CleanGrid(UIGrid grid, GameObject dontClean)
	{
		int childCount = grid.transform.childCount;
		for (int i = 0; i < childCount; i++)
		{
			Transform aChild = grid.transform.GetChild(i);
			if (aChild.gameObject == dontClean) continue;
			Destroy(aChild.gameObject);
		}
	}
	public void ClickNext() //emote
	{
		ClickNextPrev(1);
	}
	public void ClickPrev() //emote
	{
		ClickNextPrev(-1);
	}
	/// <summary>
	/// Example: with items [A, B, C] and CurrentSet B, the index 1 becomes 2 and C is shown; from
	/// C, 3 &gt;= Count, so nothing changes.
	/// </summary>
	void ClickNextPrev(int i)
	{
		int index = PopupSets.items.IndexOf(CurrentSet);

		index += i;
		if (index < 0)
			return;
		if (index >= PopupSets.items.Count)
			return;

		CurrentSet = PopupSets.items[index];

		UpdatePopUpSets();
		UpdateSets();
	}

	public void ClickBuy() //emote
	{
		try
		{
			ArrayList D = new ArrayList();
			D.Add("Emotes");
			D.Add("Buy");
			D.Add(CurrentSet);
			Send(D, true);
		}
		catch (System.Exception) { }
    }
    void UpdatePopUpSets()
    {
		PopupSets.items = new List<string>();
        foreach (KeyValuePair<string, Set> aSet in SETS)
        {
            Set aS = aSet.Value;
            PopupSets.items.Add(aS.Name);
        }
        PopupSets.Set(CurrentSet, true);
    }
	public void PopUpSetChange() //emote
	{
		CurrentSet = PopupSets.value;

		UpdateSets();
	}
	/// <summary>
	/// Clears the grid except for the prefab, hides the prefab, and adds inSet clones numbered
	/// 1..inSet, for example 1, 2, 3 when inSet is 3. Each clone's onDrop is wired to OnDrop.
	/// Nothing happens if CurrentSet is not a known set.
	/// </summary>
	void UpdateSets()
	{
		if (SETS.ContainsKey(CurrentSet) == false)
			return;
		Set aSet = SETS[CurrentSet];

		CleanGrid(EmotesGrid, PrefabEmote.gameObject);
		PrefabEmote.gameObject.SetActive(false);

		for (int i = 1; i <= aSet.inSet; i++)
		{
			GameObject go = NGUITools.AddChild(EmotesGrid.gameObject, PrefabEmote.gameObject);

			uiEmoteDragAndDropItem aEmote = go.GetComponent<uiEmoteDragAndDropItem>();
			aEmote.Set(CurrentSet, i);

			aEmote.onDrop += OnDrop;

			NGUITools.SetActive(go, true);
		}

		Color col = new Color(1f, 1f, 1f);
		if (aSet.Pay == "Tokeny") col = new Color(0.37890625f, 0.5546875f, 0.734375f);
		if (aSet.Pay == "Kasa") col = new Color(0.796875f, 0.234375f, 0.234375f);
		BT_Buy_Text.color = col;
		// Example: a Cost of 1500 gives "1,500" (the separator depends on culture), followed by
		// Pay in braces.
		BT_Buy_Text.text = aSet.Cost.ToString("N0") + " {" + aSet.Pay + "}";
		BT_Buy.gameObject.SetActive(aSet.canBuy);

		int index = PopupSets.items.IndexOf(CurrentSet);


		// Prev is hidden on the first set and Next on the last.
		btPrev.gameObject.SetActive(index > 0);
		btNext.gameObject.SetActive(index < PopupSets.items.Count - 1);

		// Hint is shown exactly when the buy button is hidden.
		Hint.gameObject.SetActive(aSet.canBuy == false);

		// The reposition runs in the next Update, after the destroyed clones are gone, so they
		// don't take space in the grid.
		isAfterUpdateData = true;
	}
	protected bool isAfterUpdateData = false;
	void Update()
	{
		if (isAfterUpdateData == true)
		{
			AfterUpdateData();
			isAfterUpdateData = false;
		}
	}
	/// <summary>
	/// Sends ["Emotes", "SetSlot", slot number, set name, item ID].
	/// </summary>
	public void OnDrop(uiEmoteDragAndDropItem item, uiEmoteDragContainer container) //emote
	{
		try
		{
			ArrayList D = new ArrayList();
			D.Add("Emotes");
			D.Add("SetSlot");
			D.Add(container.nrSlot);
			D.Add(CurrentSet);
			D.Add(item.ID);
			Send(D, true);
		}
		catch (System.Exception) { }
    }
	void AfterUpdateData()
	{
		EmotesGrid.repositionNow = true;
	}
	private class Set
	{
		public string Name = "";
		public int inSet = 0;
		public bool canBuy = false;
		public string Pay = "";
		public int Cost = 0;
	}
}
