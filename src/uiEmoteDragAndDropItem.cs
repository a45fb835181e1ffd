using UnityEngine;

/// <summary>
/// One emote of a set in the emotes window, dragged onto a slot (uiEmoteDragContainer). Its
/// image is the texture "set_index" of the emotes bundle; ID is its index in the set.
/// </summary>
public class uiEmoteDragAndDropItem : MonoBehaviour
{
	public int ID;
	public System.Action<uiEmoteDragAndDropItem, uiEmoteDragContainer> onDrop;

	public void Set(string set, int index)
	{
		ID = index;
		GetComponent<UITexture>().mainTexture = AssetsCtrl.get<Texture2D>("emotes", set + "_" + index);
	}

	/// <summary>
	/// Called by the slot the emote was let go over.
	/// </summary>
	public void DroppedOn(uiEmoteDragContainer container)
	{
		if (onDrop != null)
			onDrop(this, container);
	}
}
