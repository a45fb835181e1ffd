using UnityEngine;

public class TestLabelSay : MonoBehaviour {

	// Use this for initialization
	void Start () {
		UIInput Input=transform.GetComponent<UIInput>();
		// Focuses the input on start so typing goes straight into it.
		Input.isSelected=true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
