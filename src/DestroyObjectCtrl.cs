/*
 * Drives a destructible object's Animation through three health bands and spawns prefabs when it
 * breaks. FirstInit must run before SetZdrowie, because it finds the Animation, the
 * SkinnedMeshRenderer and the DestroyObject, and counts the numbered hit clips for each band into
 * Maxs. SetZdrowie clamps health, then either plays the band clip directly or, for a hit, plays a
 * transition clip on a band change and a random numbered hit clip otherwise. Reaching band "c"
 * spawns the DestroyObject prefabs into _Spawned, and ToPoll destroys those still alive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Mad;

public class DestroyObjectCtrl : MonoBehaviour
{
    public Animation Anim;
    /// <summary>
    /// SetZdrowie keeps Zdrowie in 0..100. Prog splits band "a" (above Prog) from band "b" (at or
    /// below Prog, but still above zero).
    /// </summary>
    public int Zdrowie = 100, Prog = 50;
    protected Texture DestroyTex;
    private SkinnedMeshRenderer SMR;
    private Hashtable Maxs;
    private DestroyObject DO;

    /// <summary>
    /// Holds every instance created by Spawn, so that ToPoll can destroy them later.
    /// </summary>
    private List<Transform> _Spawned = new List<Transform>();

    //Private: 'a' 'b' 'c'
    private string T
    {
        // The band is derived from Zdrowie and doubles as the clip name. With Prog 50, a value of
        // 80 gives "a", 50 gives "b" and 0 gives "c".
        get
        {
            if (Zdrowie > Prog) return "a";
            if (Zdrowie <= 0) return "c";//zniszczony
            return "b";
        }
    }

    public void FirstInit()
    {
        Anim = GetComponent<Animation>();
        if (Anim == null) Anim = GetComponentInChildren<Animation>();
        Anim.playAutomatically = false;

        // A missing clip "a" only logs an error naming the parent and its WID, and setup carries
        // on.
        if (Anim.GetClip("a") == null)
        {
            Debug.LogError("Brak A animacji: " + transform.parent.name);
            woInfo woi = transform.parent.GetComponent<woInfo>();
            Debug.Log("wid: " + woi.WID);
        }

        DO = GetComponent<DestroyObject>();
        if (DO == null) DO = GetComponentInChildren<DestroyObject>();

        Anim.Play("a");
        Maxs = new Hashtable();
        int max = 0;
        // Counts consecutive clips a_1, a_2, … and stops at the first gap, so with a_1..a_3
        // present Maxs["a"] becomes 3. Band "c" gets no entry.
        while (Anim.GetClip("a_" + (max + 1)) != null)
            max++;
        Maxs["a"] = max;

        max = 0;
        while (Anim.GetClip("b_" + (max + 1)) != null)
            max++;
        Maxs["b"] = max;

        SMR = GetComponentInChildren<SkinnedMeshRenderer>();
    }

    public void Init() { }

    void Start()
    {
    }

    void Update()
    {
    }
    /// <summary>
    /// lastT must be read before Zdrowie is overwritten, because the hit path compares the old band
    /// with the new one.
    /// </summary>
    public void SetZdrowie(int z, bool isHit = false)
    {
        string lastT = T;
        Zdrowie = z;
        if (z > 100) Zdrowie = 100;
        if (z < 0) Zdrowie = 0;

        if (!isHit)
        {
            Anim.Play(T);
            // Every non-hit call that lands in "c" spawns the OnDestroy prefabs again, not only
            // the first such call.
            if (T == "c") OnDestroyed();
            if (SMR != null)
            {
                Material mat = SMR.material;
                if (mat.HasProperty("_boolDestroy"))
                {
                    // The shader flag is 1 at or below Prog (zero included) and 0 above it.
                    mat.SetFloat("_boolDestroy", Zdrowie <= Prog ? 1 : 0);
                }
            }
        }
        else
        {
            if (lastT != T)
            {
                string playName = lastT + "_to_" + T;
                // A hit that drops straight from "a" to zero plays the b_to_c clip.
                if (playName == "a_to_c") playName = "b_to_c";
                Anim.Play(playName);

                // Only the hit path runs OnExplode, and its spawns come before the OnDestroy
                // spawns.
                if (T == "c")
                {
                    OnExplode();
                    OnDestroyed();
                }
                if (SMR != null)
                {
                    Material mat = SMR.material;
                    if (mat.HasProperty("_boolDestroy"))
                    {
                        mat.SetFloat("_boolDestroy", Zdrowie <= Prog ? 1 : 0);
                    }
                }
            }
            else
                if (Zdrowie > 0)
                {
                    // Zdrowie > 0 with an unchanged band means lastT is "a" or "b", the only keys
                    // in Maxs. With int arguments the upper bound is exclusive, so a Maxs value of
                    // 3 yields 1..3.
                    int rand = UnityEngine.Random.Range(1, (int)Maxs[lastT] + 1);
                    Anim.Play(lastT + "_" + rand);
                }
        }
    }

    private void Spawn(Transform prefab)
    {
        // Each instance is created at this object's position and rotation.
        Transform _Object = Instantiate(prefab, transform.position, transform.rotation);
        _Spawned.Add(_Object);
    }

    private void OnExplode()
    {
        if (DO == null)
            return;
        foreach (Transform _Object in DO.OnExplode)
            Spawn(_Object);
    }
    private void OnDestroyed()
    {
        if (DO == null)
            return;
        foreach (Transform _Object in DO.OnDestroy)
            Spawn(_Object);
    }

    /// <summary>
    /// The null check skips entries already destroyed elsewhere. The list itself is not cleared.
    /// </summary>
    internal void ToPoll()
    {
        foreach (Transform _Object in _Spawned)
        {
            if (_Object != null)
                Destroy(_Object.gameObject);
        }
    }
}
