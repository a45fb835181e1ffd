// Stand-in for UIButtonColor (NGUI): a button's colours and its current state.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State
	{
		Normal,
		Disabled,
	}

	public Color hover = Color.white;
	public Color defaultColor = Color.white;

	State mState = State.Normal;

	public State state
	{
		get { return mState; }
	}

	public void SetState(State state, bool instant)
	{
		mState = state;
	}
}
