/*
 * Serves flags from texture atlases laid out as grids of cells. It maps a three-letter code
 * through the flag XML to a cell index, and from there to an atlas texture plus a UV scale and
 * offset. It also registers the listed animation keysets, and in Update it parses a batch of shape
 * keys each frame until WorldFlagAnimation reports all loaded.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

public class WorldFlagMain : MonoBehaviour {
  public Texture[] textures;
  public TextAsset flagXml;
  public TextAsset[] animationsToLoad;

  Vector2 _scale;
  int count;
  float dx = -1f, dy = -1f;
  string[] flagIndexes;
  string _name = string.Empty;
  XmlDocument doc = new XmlDocument();
  Dictionary<string, int> flagLookup = new Dictionary<string, int>();

  bool shapesLoaded;
  public int shapeLoadCount = 10;

  public bool loaded {
    get {
      return shapesLoaded;
    }
  }

  public int percLoaded {
    get {
      return WorldFlagAnimation.percLoaded;
    }
  }

  public Vector2 textureSize {
    get {
      return new Vector2(textures[0].width, textures[0].height);
    }
  }

  // Use this for initialization
  void Start () {
    // for no zoom pics
    dx = 4;
    dy = 6.0235294117647058823529411764706f;
    _scale = new Vector2(1f / dx, 1f / dy);
    // Whole cells per atlas: floor(4) * floor(6.02...) = 24, so indices 24 and up spill into the
    // next texture.
    count = (int)(Mathf.Floor(dx) * Mathf.Floor(dy));

    if (flagXml != null && flagXml.text != string.Empty) {
      doc.LoadXml(flagXml.text);
      XmlNode node = doc.SelectSingleNode("//flags/order").FirstChild;
      if (node != null) {
        // The order node's text is a comma-separated list; a code's position in it is its cell
        // index across all atlases.
        flagIndexes = node.Value.Split(',');
        for (int i = 0; i < flagIndexes.Length; i++)
          flagLookup.Add(flagIndexes[i].Trim().ToUpper(), i);
      }
    }

    for (int i = 0; i < animationsToLoad.Length; i++) {
      WorldFlagAnimation.Add(animationsToLoad[i]);
    }
  }

  public Vector2 textureScale {
    get {
      return _scale;
    }
  }

  public string textureName {
    get {
      return _name;
    }
  }

  public Texture GetTexture(int idx) {
    if (idx == -1) {
      return null;
    }

    Texture t = null;
    int file = 0;
    // For example, index 30 with 24 cells per atlas gives file 1, cell 6. A file past the end of
    // the array returns null.
    while (idx >= count) {
      idx -= count;
      file++;
    }

    if (file < textures.Length) {
      t = textures[file];
    }

    if (t != null) {
      return t;
    }

    return null;
  }

  public string RandomFlag() {
    int idx = (int)Mathf.Floor(UnityEngine.Random.value * flagIndexes.Length);
    // Random.value may be exactly 1, which would otherwise index one past the end.
    if (idx >= flagIndexes.Length) idx = flagIndexes.Length - 1;
    return flagIndexes[idx];
  }

  public Vector2 GetTextureOffset(int idx) {
    while (idx >= count) idx -= count;
    // Rows are counted from the top, while UV y starts at the bottom. For example, index 5 gives
    // column 1, row 1, and offset (0.25, 1 - 2/dy).
    float y = Mathf.Floor(idx / dx);
    float x = idx - (y * dx);
    return new Vector2(x * _scale.x, ((dy * _scale.y) - ((y + 1f) * _scale.y)));
  }

  public int IndexOfISO(string code) {
    if (doc.DocumentElement != null) {
      // The code is spliced into an XPath string literal, so a double quote would end that
      // literal; such codes return -1.
      if (code.Contains("\"")) return -1;
      XmlNode n = doc.SelectSingleNode("//flags/values/value[short = \"" + code.Trim().ToUpper() + "\"]");
      if (n != null) {
        _name = n.SelectSingleNode("full").FirstChild.Value;
        // A code found under values but missing from the order list throws KeyNotFoundException
        // here.
        return flagLookup[code.Trim().ToUpper()];
      } else {
        return -1;
      }
    } else {
      return -1;
    }
  }

  void Update() {
    if (!shapesLoaded) shapesLoaded = WorldFlagAnimation.readXML(shapeLoadCount);
  }
}
