// Stand-in for UIMapIcon (NJG MiniMap plug-in, with the project's `ai`): the map's icon for one NJGMapItem.
using UnityEngine;

public class UIMapIcon : MonoBehaviour
{
	public NJGMapItem item;
	public UISprite sprite;
	public AvatarImg ai;

	void OnClick()
	{
		MiniMapCtrl.OnClick(this);
	}
}
