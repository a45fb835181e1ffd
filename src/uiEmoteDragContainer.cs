using UnityEngine;

/// <summary>
/// An emote slot of the emotes window (on its UITexture). NGUI sends OnDrop with the dragged
/// object to the object it is let go over; an emote dropped here is handed this slot.
/// </summary>
public class uiEmoteDragContainer : MonoBehaviour
{
	public int nrSlot;

	public void OnDrop(GameObject go)
	{
		uiEmoteDragAndDropItem item = go.GetComponent<uiEmoteDragAndDropItem>();
		if (item != null)
			item.DroppedOn(this);
	}
}
