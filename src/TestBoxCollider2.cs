using UnityEngine;

public class TestBoxCollider2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	/// <summary>
	/// Requires a collider on the same object to receive mouse clicks.
	/// </summary>
	void OnMouseDown() {
	Debug.Log(" OnMouseDown()");
	}
}
