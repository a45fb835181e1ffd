// Stand-in for DebugExtension (Debug Extension plug-in): the debug-drawing call src/ makes; draws nothing.
using UnityEngine;

public static class DebugExtension
{
	public static void DebugCone(Vector3 position, Vector3 direction, Color color, float angle, float duration, bool depthTest)
	{
	}
}
