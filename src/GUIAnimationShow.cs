/*
 * Shows the name of the current state on animator layer 1 in the top-left corner, or "hello" when
 * none of the listed states is active.
 */
using UnityEngine;

public class GUIAnimationShow : MonoBehaviour {
	public Animator animator;

	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnGUI()
	{
		string _name = "hello";


		// Each check matches layer 1's current state by its full name, including the "Siema."
		// prefix. A later match overwrites an earlier one.
		if (animator.GetCurrentAnimatorStateInfo(1).IsName("Siema.02_05"))
		{
			_name = "02_05";
		}

		if (animator.GetCurrentAnimatorStateInfo(1).IsName("Siema.13_17"))
		{
			_name = "13_17";
		}
		if (animator.GetCurrentAnimatorStateInfo(1).IsName("Siema.13_18"))
		{
			_name = "13_18";
		}
		if (animator.GetCurrentAnimatorStateInfo(1).IsName("Siema.14_03"))
		{
			_name = "14_03";
		}
		if (animator.GetCurrentAnimatorStateInfo(1).IsName("Siema.15_13"))
		{
			_name = "15_13";
		}
		if (animator.GetCurrentAnimatorStateInfo(1).IsName("Siema.17_10"))
		{
			_name = "17_10";
		}
		if (animator.GetCurrentAnimatorStateInfo(1).IsName("Siema.79_08"))
		{
			_name = "79_08";
		}
		if (animator.GetCurrentAnimatorStateInfo(1).IsName("Siema.80_10"))
		{
			_name = "80_10";
		}
		if (animator.GetCurrentAnimatorStateInfo(1).IsName("Siema.86_06"))
		{
			_name = "86_06";
		}
		if (animator.GetCurrentAnimatorStateInfo(1).IsName("Siema.86_08"))
		{
			_name = "86_08";
		}

		// The label is redrawn on every OnGUI pass, in a 100×50 rect at the screen origin.
		GUI.Label(new Rect(0, 0, 100, 50), _name);
	}
}
