/*
 * Shared base that gives subclasses a SoundsManager handle, fetched on each construction, plus
 * Unity log helpers and an in-place byte reversal.
 */
using UnityEngine;

public class Base {
	protected SoundsManager SndMng;

	public Base() {
		SndMng = SoundsManager.getInstance();
	}

	public void Say(object o) {
		Debug.Log(o);
	}

	public void SayError(object o) {
		Debug.LogError(o);
	}

	protected static byte[] ReverseBytes(byte[] inArray) {
		int num = inArray.Length - 1;
		for (int i = 0; i < inArray.Length / 2; i++) {
			byte b = inArray[i];
			inArray[i] = inArray[num];
			inArray[num] = b;
			num--;
		}
		return inArray;
	}
}
