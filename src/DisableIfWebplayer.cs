/*
 * Component with empty Start and Update; it does nothing when attached.
 */
using UnityEngine;

public class DisableIfWebplayer : MonoBehaviour {

	void Start () {
	}

	void Update () {
	
	}
}
