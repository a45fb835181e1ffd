using UnityEngine;

/// <summary>
/// One reward of an opened trophy-road box: its image and how many.
/// </summary>
public class TrophySlot : MonoBehaviour
{
	public UISprite Img;
	public UILabel Count;

	public void Set(string img, int count)
	{
		Img.spriteName = img;
		Count.text = count.ToString("N0");
	}
}
