// Stand-in for NJGMap (NJG MiniMap plug-in): keeps one icon, on a child of the map, for each active NJGMapItem.
using System.Collections.Generic;
using UnityEngine;

public class NJGMap : MonoBehaviour
{
	public bool setBoundsManually;
	public Vector3 customBounds;
	public Vector3 customBoundsCenter;

	readonly List<UIMapIcon> icons = new List<UIMapIcon>();

	void Update()
	{
		for (int i = icons.Count - 1; i >= 0; i--)
		{
			UIMapIcon icon = icons[i];
			if (icon == null)
			{
				icons.RemoveAt(i);
			}
			else if (!Shown(icon.item))
			{
				icons.RemoveAt(i);
				Destroy(icon.gameObject);
			}
		}

		foreach (NJGMapItem item in FindObjectsOfType<NJGMapItem>())
		{
			if (Shown(item) && !icons.Exists(icon => icon.item == item))
			{
				icons.Add(CreateIcon(item));
			}
		}

		// The project's callback styles each icon (sprite or avatar) from its item, every frame.
		foreach (UIMapIcon icon in icons)
		{
			icon.sprite.spriteName = "MapIcon" + icon.item.type;
			MiniMapCtrl.UpdateItem(icon, true);
		}
	}

	static bool Shown(NJGMapItem item)
	{
		return item != null && item.enabled && item.gameObject.activeInHierarchy;
	}

	// The icon: a UISprite, and a child "Avatar" with the project's AvatarImg on a UITexture.
	UIMapIcon CreateIcon(NJGMapItem item)
	{
		GameObject go = new GameObject("Icon " + item.name);
		go.layer = gameObject.layer;
		go.transform.SetParent(transform);
		UIMapIcon icon = go.AddComponent<UIMapIcon>();
		icon.item = item;
		icon.sprite = go.AddComponent<UISprite>();

		GameObject avatar = new GameObject("Avatar");
		avatar.layer = gameObject.layer;
		avatar.transform.SetParent(go.transform);
		avatar.AddComponent<UITexture>();
		icon.ai = avatar.AddComponent<AvatarImg>();
		return icon;
	}
}
