using UnityEngine;

/// <summary>
/// One master quest on a player's profile (winUser): the quest's image and its count.
/// </summary>
public class uiMasterQuestItemPrefab : MonoBehaviour
{
	public UISprite Img;
	public UILabel Count;

	/// <summary>
	/// The image is the quest's sprite, named as in winMasterQuest: "MQ_" + img.
	/// </summary>
	public void Set (string img, int count)
	{
		Img.spriteName = "MQ_" + img;
		Count.text = count.ToString ();
	}
}
