// Stand-in for UIProgressBar (NGUI): a value from 0 to 1 with its change event, and an alpha.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public float alpha = 1f;

	float mValue = 1f;

	/// <summary>
	/// Clamped to 0..1; a change calls onChange.
	/// </summary>
	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue)
			{
				return;
			}
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}
}
