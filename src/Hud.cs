/*
 * Each frame passes that frame's delta time and red to the HUDText component's Add.
 */
using UnityEngine;

public class Hud : MonoBehaviour {
	void Start () {
	}

	void Update () {
		HUDText text = this.transform.GetComponent<HUDText>();
		text.Add(Time.deltaTime, Color.red, 0f);
	}
}
