/*
 * Holds a UIInput reference; its Start and Update are empty.
 */
using UnityEngine;

public class ClearUIInput : MonoBehaviour {
	public UIInput uii;

	void Start () {
	}

	void Update () {
	}
}
