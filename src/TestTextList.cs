using UnityEngine;

public class TestTextList : MonoBehaviour {

	// Use this for initialization
	void Start () {
		UITextList List=transform.GetComponent<UITextList>();
		// Adds 99 lines, numbered 1 to 99.
		for (int i=1;i<100;i++){
		List.Add("Linia"+i);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
