/*
 * Draws a scale along a sprite. The last list value is the maximum, each value gets a tick at its
 * proportional x, and a letter label sits midway between each tick and the one before it.
 */
using System.Collections;
using UnityEngine;

public class uiProgressPro : MonoBehaviourExt
{
	public Transform Podzialka;
	public Transform Grupa;

	void Awake () {
		Podzialka.SetActive(false);
		Grupa.SetActive(false);
	}

	public void Set (ArrayList list) {
		var max = (int)list [list.Count - 1];

		var rect = GetComponent<UISprite>();
		var maxpx = rect.width;

		var lastpx = 0;
		var i = 0;
		foreach (int l in list) {
			var T = AddChild(transform, Podzialka);

			var p = ((float)l) / ((float)max);
			// With a sprite width of 300 and the list 100, 300, 600, ticks land at 50, 150 and
			// 300, with letters A, B and C at 25, 100 and 225.
			var x = Mathf.CeilToInt(p * maxpx);
			var pos = new Vector3(x, Podzialka.localPosition.y, 0);
			T.localPosition = pos;
			var lb = T.FindChildByName("Val").GetComponent<UILabel>();
			lb.text = l.ToString("N0");

			var center = lastpx + Mathf.CeilToInt((x - lastpx)/2.0f);
			lastpx = x;
			var G = AddChild(transform, Grupa);
			pos = new Vector3(center, Grupa.localPosition.y, 0);
			G.localPosition = pos;
			lb = G.GetComponent<UILabel>();
			i = i+1;
			lb.text = NumberToLetter(i);
		}
	}

	public static string NumberToLetter(int number)
	{
		// From the 27th entry on, the letter labels are empty.
		if (number < 1 || number > 26)
			return string.Empty;

		return ((char)(65 + number - 1)).ToString();
	}
}
