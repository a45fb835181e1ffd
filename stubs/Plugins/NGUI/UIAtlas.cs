// Stand-in for UIAtlas (NGUI): the list of sprites an atlas holds.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	/// <summary>
	/// The sprite of that name, or null when the atlas has none.
	/// </summary>
	public UISpriteData GetSprite(string name)
	{
		foreach (UISpriteData sd in spriteList)
		{
			if (sd != null && sd.name == name)
			{
				return sd;
			}
		}
		return null;
	}
}
