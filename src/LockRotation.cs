/*
 * Captures the object's starting world rotation in Awake into a private field.
 */
using UnityEngine;

public class LockRotation : MonoBehaviour {

	private Quaternion rotation;

		void Awake () {
			rotation=transform.rotation;
			
		}

		void LateUpdate () {
	}
}
