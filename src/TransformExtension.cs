using UnityEngine;

/// <summary>
/// Finds a descendant by name, the shallowest first (GUIGameController.FindDeepChild).
/// </summary>
public static class TransformExtension
{
	public static Transform FindChildByName(this Transform aParent, string aName)
	{
		return GUIGameController.FindDeepChild(aParent, aName);
	}
}
