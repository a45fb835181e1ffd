// Stand-in for ARPGFollowCameraController (ARPG camera plug-in): keeps the camera behind the target unless denied for a while.
using UnityEngine;

public class ARPGFollowCameraController : MonoBehaviour
{
	public Transform target;
	public float camXAngle = 45f;
	public float startingDistance = 10f;

	float denyUntil;

	/// <summary>Stops following for the given seconds.</summary>
	public void SetDeny(float seconds)
	{
		denyUntil = Time.time + seconds;
	}

	void LateUpdate()
	{
		if (target != null && Time.time >= denyUntil)
		{
			ARPGCameraController.Place(transform, target, camXAngle, startingDistance, target.eulerAngles.y);
		}
	}
}
