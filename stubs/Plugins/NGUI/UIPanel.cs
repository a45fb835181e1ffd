// Stand-in for UIPanel (NGUI): depth, sorting order and clip region of a panel.
using UnityEngine;

public class UIPanel : UIRect
{
	public int depth;
	public int sortingOrder;
	public Vector4 baseClipRegion;
}
