/*
 * Parses shape-key animation data from XML text assets into per-keyset lists of vertex arrays,
 * spreading the work over frames. Add registers each keyset once by asset name in shared static
 * tables and counts its shape keys. readXML, called repeatedly, decodes a fixed number of nodes
 * per call from the oldest unfinished keyset. An instance becomes ready once all its nodes are
 * parsed, and percLoaded reports progress over every keyset registered so far.
 */
using System;
using System.Xml;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WorldFlagAnimation {
  /// <summary>
  /// These static tables are keyed by keyset asset name and shared by every caller; toLoad is the
  /// queue of keysets not yet fully parsed.
  /// </summary>
  static Dictionary<string, WorldFlagAnimation> lookup = new Dictionary<string, WorldFlagAnimation>();
  static Dictionary<string, XmlDocument> xmls = new Dictionary<string, XmlDocument>();
  static Dictionary<string, bool> readies = new Dictionary<string, bool>();
  static List<string> names = new List<string>();
  static List<string> toLoad = new List<string>();
  static int totalShapes = 0;
  static int shapesLoaded = 0;

  /// <summary>
  /// Resume point for readXML: cN is the next child index within keyset cName.
  /// </summary>
  static string cName = string.Empty;
  static int cN = 0;

  public Dictionary<string, int> nameLookup = new Dictionary<string, int>();
  public List<Vector3[]> vertices = new List<Vector3[]>();

  protected string name = string.Empty;

  public WorldFlagAnimation() { }

  public bool ready {
    get {
      return readies[name];
    }
  }

  public static int percLoaded {
    get {
      // With no keyset registered there is nothing to load, which counts as fully loaded.
      if (totalShapes == 0) return 100;
      // For example, 5 of 20 shape keys parsed gives 0.25 * 100 = 25.
      return (int)(((float)shapesLoaded / (float)totalShapes) * 100);
    }
  }

  public static WorldFlagAnimation Add(TextAsset keySet) {
    // A repeated asset name returns the existing instance, so same-named keysets share one parse
    // and later assets are not read.
    if (lookup.ContainsKey(keySet.name)) {
      return lookup[keySet.name];
    }

    XmlDocument xml = new XmlDocument();
    xml.LoadXml(keySet.text);

    // Only a root element whose sole child is shapekeys is accepted; anything else logs an error
    // and returns null without registering.
    if (xml.DocumentElement.ChildNodes.Count == 1 && xml.DocumentElement.ChildNodes[0].Name == "shapekeys") {
      WorldFlagAnimation wfa = new WorldFlagAnimation();
      wfa.name = keySet.name;
      xmls.Add(keySet.name, xml);

      XmlNode xShapekeys = xml.DocumentElement.ChildNodes[0];
      totalShapes += xShapekeys.ChildNodes.Count;
      names.Add(keySet.name);
      toLoad.Add(keySet.name);
      readies.Add(keySet.name, false);
      lookup.Add(keySet.name, wfa);

      return wfa;
    }

    Debug.LogError("Invalid keyset xml file.");
    return null;
  }

  static byte[] HexToByteArray(string hex) {
    // Reads two hex digits at each even index; for example, 3F80 becomes bytes 0x3F and 0x80.
    return Enumerable.Range(0, hex.Length).Where(x => 0 == x % 2).Select(x => Convert.ToByte(hex.Substring(x, 2), 16)).ToArray();
  }

  static Vector3[] CDATAToVertex(string data) {
    ArrayList v = new ArrayList();

    byte[] bytes = HexToByteArray(data);

    int i = 0;
    // Each vertex takes 12 bytes, three floats in the machine's byte order, so 48 hex digits yield
    // two vertices.
    while (i < bytes.Length) {
      Vector3 vert;
      vert.x = BitConverter.ToSingle(bytes, i);
      i += 4;
      vert.y = BitConverter.ToSingle(bytes, i);
      i += 4;
      vert.z = BitConverter.ToSingle(bytes, i);
      i += 4;

      v.Add(vert);
    }

    return v.ToArray(typeof(Vector3)) as Vector3[];
  }

  public static bool readXML(int loadCount) {
    if (toLoad.Count == 0) return true;

    string name = toLoad[0];

    if (name != cName) {
      cN = 0;
      cName = name;
    }
    
    XmlDocument xml = xmls[name];
    WorldFlagAnimation wfa = lookup[name];

    XmlNode xShapekeys = xml.DocumentElement.ChildNodes[0];

    // Parses at most loadCount nodes, and only from the first queued keyset; finishing that keyset
    // ends the call early. For example, 25 children at 10 per call take calls of 10, 10 and 5.
    for (int i = 0; i < loadCount; i++) {
      XmlNode xShapekey = xShapekeys.ChildNodes[cN];
      if (xShapekey.Name == "shapekey") {
        // Each name maps to the order in which shapekey nodes are parsed, starting at zero.
        wfa.nameLookup.Add(xShapekey.Attributes["name"].Value, wfa.nameLookup.Count);
        XmlNode xDat = xShapekey.ChildNodes[0];

        if (xDat.Name == "vertices") {
          wfa.vertices.Add(CDATAToVertex(xDat.FirstChild.Value));
        }
      }

      cN++;
      shapesLoaded++;

      // The keyset counts as finished once its last child node has been parsed.
      if (cN == xShapekeys.ChildNodes.Count) {
        toLoad.Remove(name);
        readies[name] = true;
        return toLoad.Count == 0;
      }
    }

    return false;
  }
}
