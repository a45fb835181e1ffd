// Stand-in for ARPGCameraController (ARPG camera plug-in): keeps the camera at a distance from the target, looking down at it.
using System;
using UnityEngine;

public class ARPGCameraController : MonoBehaviour
{
	public Transform target;
	public float camXAngle = 45f;
	public float startingDistance = 10f;

	void LateUpdate()
	{
		if (target != null)
		{
			Place(transform, target, camXAngle, startingDistance, transform.eulerAngles.y);
		}
	}

	// Puts cam distance away from target, pitch degrees above the horizontal, on the heading yaw, and looks at the target.
	internal static void Place(Transform cam, Transform target, float pitch, float distance, float yaw)
	{
		float p = pitch * MathF.PI / 180f;
		float y = yaw * MathF.PI / 180f;
		float flat = MathF.Cos(p) * distance;
		Vector3 at = target.position;
		cam.position = new Vector3(at.x - MathF.Sin(y) * flat, at.y + MathF.Sin(p) * distance, at.z - MathF.Cos(y) * flat);
		cam.LookAt(target);
	}
}
