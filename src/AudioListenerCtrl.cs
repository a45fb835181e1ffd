/*
 * Each frame, moves this persistent object onto the object given to Init and turns it
 * horizontally, two units above.
 */
using UnityEngine;

public class AudioListenerCtrl : MonoBehaviour {

    woInfo Parent;

	Vector3 camPos;
	Vector3 lookAt;

	static AudioListenerCtrl _Instance;

	void Awake () {
		_Instance = this;
		DontDestroyOnLoad(this.gameObject);
	}

	void Start () {
	}

	public static void Init(woInfo p){
        _Instance.Parent = p;
	}

	void Update () {
        if (Parent == null)
            return;
        
        transform.position = Parent.transform.position;

		Camera camera = Camera.main;
		camPos = camera.transform.position;
		camPos.y = Parent.transform.position.y + 2;
		Vector3 diff = Parent.transform.position - camPos;
		// Mirroring the camera through the target gives a point beyond it, so the facing matches
		// the camera's horizontal view.
		lookAt = Parent.transform.position + diff;
		lookAt.y = Parent.transform.position.y + 2;
		transform.LookAt(lookAt);
	}
}
