using UnityEngine;

public class Testgui : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Logs a message every frame.
	Debug.Log ("TEST");
	}
}
