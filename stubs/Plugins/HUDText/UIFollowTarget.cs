// Stand-in for UIFollowTarget (NGUI HUD Text): keeps this object on its target's position.
using UnityEngine;

public class UIFollowTarget : MonoBehaviour
{
	public Transform target;

	void LateUpdate()
	{
		if (target != null)
		{
			transform.position = target.position;
		}
	}
}
