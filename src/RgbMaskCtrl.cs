using UnityEngine;

/// <summary>
/// Colours the four clothing parts of a renderer whose material masks them by channel: each
/// SetCiuch sets one of the material's colour properties from a hex string such as "ff8000".
/// </summary>
public class RgbMaskCtrl : MonoBehaviour {
	public Renderer Rend;
	public string[] ColorNames = { "_Color1", "_Color2", "_Color3", "_Color4" };

	public void SetCiuch1(string hex) {
		SetCiuch(0, hex);
	}

	public void SetCiuch2(string hex) {
		SetCiuch(1, hex);
	}

	public void SetCiuch3(string hex) {
		SetCiuch(2, hex);
	}

	public void SetCiuch4(string hex) {
		SetCiuch(3, hex);
	}

	void SetCiuch(int nr, string hex) {
		if (Rend == null) {
			Rend = GetComponent<Renderer>();
		}
		if (Rend == null) {
			return;
		}
		Rend.material.SetColor(ColorNames[nr], AvatarColorCtrl.HexToColor(hex));
	}
}
