// Stand-in for BattleTextSource (battle-text plug-in): keeps the texts it is asked to show.
using System.Collections.Generic;
using UnityEngine;

public class BattleTextSource : MonoBehaviour
{
	public readonly List<(string text, Color color)> texts = new List<(string text, Color color)>();

	public void DisplayText(string text, Color color)
	{
		texts.Add((text, color));
	}
}
