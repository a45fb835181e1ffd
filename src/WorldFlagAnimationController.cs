/*
 * Animates a flag mesh by blending between consecutive shape-key vertex arrays from a keyset
 * parsed by WorldFlagAnimation, moving to the next shape every speed seconds and wrapping at the
 * end. It waits until the keyset is ready and starts each flag at a random shape. It can also keep
 * a child copy with reversed triangles so the flag shows from both sides. Changes to keySet or
 * doubleSided at runtime are picked up in Update.
 */
using System;
using System.Linq;
using UnityEngine;

public class WorldFlagAnimationController : MonoBehaviour {
  public TextAsset keySet;
  public bool doubleSided = false;

  private bool isDouble = false;
  private int offset = 0;
  private Mesh mesh, meshDouble;
  private int vCount = 0;
  private int cShape = 0;
  private float time = 0;
  private WorldFlagAnimation wfa;
  private TextAsset curkeySet;

  public float speed = 0.035f;
  private bool randomOffset = true;

  // Use this for initialization
  void Start () {
    MeshFilter mf = base.gameObject.GetComponent<MeshFilter>();
    if (mf == null) mf = base.gameObject.GetComponentInChildren<MeshFilter>();
    // MeshFilter.mesh gives this object its own mesh instance, so writing vertices leaves the
    // shared asset untouched.
    mesh = mf.mesh;
    if (doubleSided) SetDouble();

    if (keySet != null) SetKeySet();
  }

  // Update is called once per frame
  void Update () {
    // setup set
    if (curkeySet != keySet) {
      if (keySet != null) {
        curkeySet = keySet;
        cShape = 0;
        wfa = WorldFlagAnimation.Add(keySet);
        if (wfa == null) Debug.LogError("Error loading WorldFlagAnimation!");
        // A random start frame keeps flags sharing a keyset out of step; it is drawn once the
        // keyset is ready, as wfa.vertices may still be empty here.
        if (wfa != null && randomOffset) offset = -1;
      } else {
        wfa = null;
      }
    }

    // failed
    if (wfa == null) return;
    // no data
    if (!wfa.ready) return;
    // Random.value can reach 1, making offset equal to the shape count; the wrap below still
    // brings it back into range.
    if (offset < 0) offset = (int)(UnityEngine.Random.value * wfa.vertices.Count);

    // setup doublesided
    if (doubleSided != isDouble) {
      if (!doubleSided) {
        try {
          Destroy(transform.Find("double").gameObject);
        } finally { }
      } else if (transform.Find("double") == null) {
        SetDouble();
      }

      isDouble = doubleSided;
    }

    // animate in animateSet
    time += Time.deltaTime;

    // cShape is below the shape count and offset is at most that count, so one subtraction is
    // enough to wrap. For example, with 10 shapes, cShape 7 and offset 5, c is 2 and n is 3.
    int c = cShape + offset;
    if (c >= wfa.vertices.Count) c -= wfa.vertices.Count;

    int n = c + 1;
    if (n == wfa.vertices.Count) n = 0;

    // t climbs from 0 toward 1 and may pass 1 on the last frame of a step; Vector3.Lerp clamps it,
    // so the blend ends on shape n.
    Lerp(c, n, time / speed);

    if (time >= speed) {
      cShape++;
      if (cShape == wfa.vertices.Count) {
        cShape = 0;
      }

      // Resetting to zero discards leftover time, so each step lasts at least speed seconds.
      time = 0;
    }
  }

  void SetKeySet() {
    curkeySet = keySet;
    wfa = WorldFlagAnimation.Add(keySet);
    if (wfa == null) Debug.LogError("Error loading WorldFlagAnimation!");
    cShape = 0;
    if (wfa != null && randomOffset) offset = -1;
  }

  void SetDouble() {
    // Clones the whole object, including this component, which is then destroyed on the copy so
    // that the copy is not animated on its own; the copy becomes a child named double.
    GameObject doubled = GameObject.Instantiate(base.gameObject, base.transform.position, base.transform.rotation);
    Destroy(doubled.GetComponent<WorldFlagAnimationController>());
    doubled.transform.parent = base.transform;
    doubled.name = "double";

    MeshFilter mf = doubled.GetComponent<MeshFilter>();
    if (mf == null) mf = doubled.GetComponentInChildren<MeshFilter>();
    meshDouble = mf.mesh;

    int[] tris = meshDouble.triangles;
    // Swapping the first and third index of each triangle reverses its winding, so the copy's
    // faces and recalculated normals point the other way.
    for (int i = 0; i < tris.Length; i += 3) {
      int o = tris[i];
      tris[i] = tris[i + 2];
      tris[i + 2] = o;
    }

    meshDouble.triangles = tris;
    meshDouble.RecalculateNormals();

    isDouble = doubleSided;
  }

  // animate methods

  Vector3[] v = null;
  public bool Lerp(int from, int to, float t) {
    // Reuses one buffer across frames and reallocates only when the shape's vertex count changes.
    if (v == null || v.Length != wfa.vertices[from].Length) {
      v = new Vector3[wfa.vertices[from].Length];
    }

    for (int i = 0; i < wfa.vertices[from].Length; i++) {
      v[i] = Vector3.Lerp(wfa.vertices[from][i], wfa.vertices[to][i], t);
    }

    // The same blended positions drive both meshes, and normals come from each mesh's own winding,
    // so the copy stays facing the opposite way.
    mesh.vertices = v;
    if (meshDouble != null) meshDouble.vertices = v;

    mesh.RecalculateBounds();
    if (meshDouble != null) meshDouble.RecalculateBounds();

    mesh.RecalculateNormals();
    if (meshDouble != null) meshDouble.RecalculateNormals();

    return true;
  }
}
