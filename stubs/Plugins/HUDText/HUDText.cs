// Stand-in for HUDText (NGUI HUD Text): the floating texts shown, each kept until its time is over.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
	public class Entry
	{
		public string text;
		public Color color;
		public float stay;
		public float time;
	}

	// How long a text floats away after its stay, in seconds.
	const float fadeDuration = 1f;

	/// <summary>
	/// The texts shown, oldest first.
	/// </summary>
	public List<Entry> list = new List<Entry>();

	public void Add(object text, Color c, float stayDuration)
	{
		Entry e = new Entry();
		e.text = text != null ? text.ToString() : "";
		e.color = c;
		e.stay = stayDuration;
		e.time = Time.time;
		list.Add(e);
	}

	void Update()
	{
		float now = Time.time;
		list.RemoveAll(e => now > e.time + e.stay + fadeDuration);
	}
}
