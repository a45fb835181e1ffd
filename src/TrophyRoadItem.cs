using UnityEngine;

/// <summary>
/// One box of the trophy road (a button; its object's name carries the box number): background,
/// box image, a check shown once opened, and the trophies the box needs.
/// </summary>
public class TrophyRoadItem : MonoBehaviour
{
	public UISprite BackGround;
	public UISprite MainSprite;
	public Transform Check;
	public UILabel Trophy;

	public void setTrophy(int trophy)
	{
		Trophy.text = trophy.ToString("N0") + "{Trophy}";
	}
}
