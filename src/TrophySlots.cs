using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The reward slots of the opened-box window: genSlots replaces the slots of the grid with the
/// given number of copies of the hidden slot prefab.
/// </summary>
public class TrophySlots : MonoBehaviourExt
{
	public UIGrid Grid;
	public TrophySlot SlotPrefab;

	public List<TrophySlot> genSlots(int count)
	{
		SlotPrefab.gameObject.SetActive(false);
		// Inactive children stay, so the prefab may sit in the grid.
		CleanChildrens(Grid.transform);
		List<TrophySlot> slots = new List<TrophySlot>();
		for (int i = 0; i < count; i++)
			slots.Add(AddChild(Grid.transform, SlotPrefab));
		Grid.repositionNow = true;
		return slots;
	}
}
