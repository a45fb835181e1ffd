/*
 * An extension that instantiates prefab under the grid with reset local position, rotation and
 * scale, and gives it the grid's layer.
 */
using UnityEngine;

public static partial class hsUtils {
	public static Transform Add (this UIGrid parent, Transform prefab) {
		Transform child = Object.Instantiate(prefab);
		child.parent = parent.transform;

		child.localPosition = Vector3.zero;
		child.localRotation = Quaternion.identity;
		child.localScale = Vector3.one;
		child.gameObject.layer = parent.gameObject.layer;
		return child;
	}
}
