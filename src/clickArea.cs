/*
 * Logs the isOver flag each time OnHover is called.
 */
using UnityEngine;

public class clickArea : MonoBehaviour {
	void Start () {
	}

	void Update () {
	}

	public void OnHover (bool isOver)
	{
		Debug.Log (isOver);
	}
}
