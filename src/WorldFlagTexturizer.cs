/*
 * Keeps a flag's material showing the atlas cell for its flagCode. Start finds the renderer and
 * the WorldFlagMain on the object named WorldFlags, and Update reapplies texture, scale and offset
 * whenever the code changes.
 */
using System;
using UnityEngine;

public class WorldFlagTexturizer : MonoBehaviour {
  WorldFlagMain flagMain;
  public string flagCode = string.Empty;
  string _flagCode = string.Empty;
  MeshRenderer renderer;
  GameObject textures;
  bool isDirty;

  void Start () {
    renderer = transform.GetComponentInChildren(typeof(MeshRenderer)) as MeshRenderer;

    textures = GameObject.Find("WorldFlags");
    if (textures != null) {
      flagMain = textures.transform.GetComponent("WorldFlagMain") as WorldFlagMain;
    } else {
      Debug.LogError("WorldFlags Gameobject not found! Add it from /WorldFlags/Flags");
    }
  }
	
  void Update () {
    if (flagCode != _flagCode) {
      _flagCode = flagCode;
      isDirty = true;
    }

    // The change is consumed even when the code is unknown, and index -1 leaves the previous
    // texture in place.
    if (flagMain != null && renderer != null && isDirty) {
      SetTexture(_flagCode);
      isDirty = false;
    }
  }

  void SetTexture(int index) {
    Texture t = flagMain.GetTexture(index);
    if (t != null) {
      renderer.material.mainTexture = t;
      renderer.material.mainTextureScale = flagMain.textureScale;
      renderer.material.mainTextureOffset = flagMain.GetTextureOffset(index);
    }
  }

  void SetTexture(string iso_3) {
    SetTexture(flagMain.IndexOfISO(iso_3));
  }
}
