using UnityEngine;

/// <summary>
/// An emote slot of the in-world emotes panel (on its UITexture): shows the slot's emote from the
/// emotes bundle, and a press sends the slot's emote on the world connection unless the panel
/// shows it unavailable (cooldown, or a world without emotes).
/// </summary>
public class uiEmotesSlot : MonoBehaviour
{
	public int nrSlot;
	bool UnAvailAble;

	public void setTexture(string image)
	{
		GetComponent<UITexture>().mainTexture = AssetsCtrl.get<Texture2D>("emotes", image);
	}

	/// <summary>
	/// An unavailable slot is drawn half transparent.
	/// </summary>
	public void ShowUnAvailAble(bool b)
	{
		UnAvailAble = b;
		GetComponent<UITexture>().alpha = b ? 0.5f : 1f;
	}

	public void OnClick()
	{
		if (UnAvailAble)
			return;
		UltraConnection.getInstance().SendEmote((short)nrSlot);
	}
}
