using System;
using UnityEngine;

/// <summary>
/// Applies the atlas cell for flagCode to the child renderer whenever the code changes.
/// </summary>
public class WorldFlagTexturizer : MonoBehaviour {
  WorldFlagMain wft;
  public string flagCode = string.Empty;
  string _flagCode = string.Empty;
  MeshRenderer renderer;
  GameObject textures;
  bool isDirty;

  void Start () {
    renderer = transform.GetComponentInChildren(typeof(MeshRenderer)) as MeshRenderer;

    textures = GameObject.Find("WorldFlags");
    if (textures != null) {
      wft = textures.transform.GetComponent("WorldFlagMain") as WorldFlagMain;
    } else {
      Debug.LogError("WorldFlags Gameobject not found! Add it from /WorldFlags/Flags");
    }
  }
	
  void Update () {
    if (flagCode != _flagCode) {
      _flagCode = flagCode;
      // The dirty flag keeps the change pending until WorldFlagMain has been found.
      isDirty = true;
    }

    if (wft != null && renderer != null && isDirty) {
      SetTexture(_flagCode);
      isDirty = false;
    }
  }

  void SetTexture(int index) {
    Texture t = wft.GetTexture(index);
    // An unknown code gives index -1 and no texture, so the previous flag stays shown.
    if (t != null) {
      renderer.material.mainTexture = t;
      renderer.material.mainTextureScale = wft.textureScale;
      renderer.material.mainTextureOffset = wft.GetTextureOffset(index);
    }
  }

  void SetTexture(string iso_3) {
    SetTexture(wft.IndexOfISO(iso_3));
  }
}
