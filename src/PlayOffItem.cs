using UnityEngine;

/// <summary>
/// One team slot of the play-off bracket: shows the team's name and points (nothing while Pkt is
/// -1) and keeps the team's id for BT_ShowTeam. Lose dims the slot; a new team shows it in full.
/// </summary>
public class PlayOffItem : MonoBehaviour {
	public UILabel TeamLabel;
	public UILabel PktLabel;
	public int TeamID;

	int pkt = -1;

	public string Team {
		get { return TeamLabel.text; }
		set {
			TeamLabel.text = value;
			TeamLabel.alpha = 1f;
			PktLabel.alpha = 1f;
		}
	}

	public int Pkt {
		get { return pkt; }
		set {
			pkt = value;
			PktLabel.text = value < 0 ? string.Empty : value.ToString();
		}
	}

	public void Lose() {
		TeamLabel.alpha = 0.5f;
		PktLabel.alpha = 0.5f;
	}
}
