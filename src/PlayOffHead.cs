using UnityEngine;

/// <summary>
/// Head of one play-off round: its label shows the round's time.
/// </summary>
public class PlayOffHead : MonoBehaviour {
	public UILabel Label;

	public string Text {
		get { return Label.text; }
		set { Label.text = value; }
	}
}
