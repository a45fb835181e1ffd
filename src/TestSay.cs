using UnityEngine;

public class TestSay : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		HUDText Label=transform.GetComponent<HUDText>();
		// Adds a new floating text every frame.
		Label.Add("Cos se mowie blblblb",Color.white,3f);
	
	}
}
