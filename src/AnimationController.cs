/*
 * Shows one avatar prefab at a time at this object's position and lets the keyboard step through
 * avatars and their animations. loadAvatar replaces the current instance and asks StateList for
 * the state names matching the avatar's numeric name. It also points the main camera's MouseOrbit
 * at the new avatar. shiftLeft and shiftRight write an animation number into the Animator's
 * "index" integer, and resetAnimator sets it back to -1 after resetAnimTime seconds. Update reacts
 * to keys only once Start has loaded avatar 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationController : MonoBehaviour {

	GameObject aktualAvatar; // aktualny model z animacjami

	public List <GameObject> avatars; // modele z animacjami

	int indexAvatar; // indks aktualnego modelu
	List <string> states;

	int indexAnimation = 1;
	float resetAnimTime= 0.2f;

	Animator animator;

	StateList stateList; // zainicjalizowanie animacji danego avatara

	void OnGUI() {
		if (aktualAvatar != null) {
			GUILayout.Label ("Aktualny avatar: " + indexAvatar + "/" + avatars.Count);
			GUILayout.Label ("# " + aktualAvatar.name +" "+ states [0] + " , animacja: " + indexAnimation + "/" + states.Count);
		} 

		GUILayout.Label("\nLitera 'O'/'P': ladowanie avatara (lewo,prawo)\nLitera 'R'/'T': dystans kamery\nLitera 'K'/'L': animacja avata (lewo,prawo) ");
	}

	// Use this for initialization
	void Start () {

		stateList = GetComponent <StateList> (); // inicjalizaja statusu animacji
		loadAvatar (0);
	}
		
	// Update is called once per frame
	void Update () {

		if (aktualAvatar != null) {
			if (Input.GetKeyDown (KeyCode.O) == true) {
				indexAvatar--;

				if (indexAvatar < 0) {
					indexAvatar = avatars.Count - 1;
				}

				loadAvatar (indexAvatar);
			}

			if (Input.GetKeyDown (KeyCode.P) == true) {
				indexAvatar++;

				if (indexAvatar > avatars.Count - 1) {
					indexAvatar = 0;
				}

				loadAvatar (indexAvatar);
			}

			if (Input.GetKeyDown (KeyCode.K) == true) {
				shiftLeft ();
			}

			if (Input.GetKeyDown (KeyCode.L) == true) {
				shiftRight ();
			}
		}
	}

	void loadAvatar(int ind){

		if (aktualAvatar != null) {
			Destroy (aktualAvatar);
		}

		aktualAvatar = Instantiate (avatars [ind], transform.position, transform.rotation);

		// Unity names an instantiated copy with a "(Clone)" suffix, so cutting at the first "("
		// turns, for example, "12(Clone)" into "12", which is then parsed as the StateList key.
		int a = aktualAvatar.name.IndexOf ("(");
		aktualAvatar.name = aktualAvatar.name.Substring (0, a);

		animator = aktualAvatar.GetComponent <Animator> ();

		states = stateList.getStates (System.Int32.Parse(aktualAvatar.name));
		// The new avatar's "index" is set to -1 after the delay, the same value each animation
		// change returns to.
		Invoke("resetAnimator",resetAnimTime);

		// kamera przelaczenie sie na aktualny avatar
		Camera.main.GetComponent <MouseOrbit> ().target = aktualAvatar.transform;
	}

	void shiftLeft(){

		indexAnimation--;

		if (indexAnimation<1) {
			indexAnimation = states.Count-2;
		}

		animator.SetInteger ("index", indexAnimation);
		Invoke ("resetAnimator", resetAnimTime);
	}

	void shiftRight(){

		indexAnimation++;

		// Valid animation numbers run from 1 to states.Count-2; with 5 states, pressing L goes 1,
		// 2, 3 and then wraps to 1, and K from 1 jumps to 3.
		if (indexAnimation>states.Count-2) {
			indexAnimation = 1;
		}

		animator.SetInteger("index",indexAnimation);
		Invoke ("resetAnimator", resetAnimTime);
	}

	void resetAnimator(){
		animator.SetInteger("index",-1);
	}
}
