// Stand-in for MouseOrbit (Unity Standard Assets): holds the orbit target; does not orbit.
using UnityEngine;

public class MouseOrbit : MonoBehaviour
{
	public Transform target;
}
