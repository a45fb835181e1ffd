// Stand-in for UITextList (NGUI): a text area that keeps the lines added to it.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
	/// <summary>
	/// The lines added, oldest first.
	/// </summary>
	public List<string> lines = new List<string>();

	public void Add(string text)
	{
		lines.Add(text);
	}

	/// <summary>
	/// Nothing is drawn, so there is nothing to rebuild.
	/// </summary>
	public void Rebuild()
	{
	}
}
