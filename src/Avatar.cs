/*
 * Finds an avatar's hand, head and foot bones by name, then attaches pooled objects to them. Init
 * must run first: it fills any bone slot left empty, builds the Bones table that AddProps looks
 * up, and fetches the GUI controller whose sound setting mutes held items. setInHand keeps a
 * single item in the right hand and releases the previous one to its pool. AddProps reuses props
 * already hung under a bone and records them in PROBS so CleanAllProps can hide them all.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Avatar : MonoBehaviour
{
	public Transform Hand_R;
	public Transform Hand_L;
	public Transform Head;
	public Transform RightFoot;
	public Transform LeftFoot;

	[HideInInspector]
	public Transform inHand_R;

	[HideInInspector]
	public bool initFootStep;

	[HideInInspector]
	public GUIGameController GUIGC;

	private Hashtable Bones;

	private List<Transform> PROBS = new List<Transform>();

	/// <summary>
	/// The isEditor flag only decides whether the GUI controller is fetched; the bone search and
	/// the Bones table run either way.
	/// </summary>
	public void Init(bool isEditor)
	{
		if (!isEditor)
		{
			this.GUIGC = GUIGameController.getInstance();
		}
		System.Text.RegularExpressions.Regex headRegex = new System.Text.RegularExpressions.Regex("Head|head");

		// Dots are regex wildcards, so Hand.R also matches names like Hand_R or Hand R, and a
		// match anywhere in the name counts.
		System.Text.RegularExpressions.Regex rightHandRegex = new System.Text.RegularExpressions.Regex("RightHand|R Hand|RHand|Hand.R");
		System.Text.RegularExpressions.Regex leftHandRegex = new System.Text.RegularExpressions.Regex("LeftHand|L Hand|LHand|Hand.L");

		System.Text.RegularExpressions.Regex rightFootRegex = new System.Text.RegularExpressions.Regex("RightFoot|R Foot|RLegFoot|Foot.R");
		System.Text.RegularExpressions.Regex leftFootRegex = new System.Text.RegularExpressions.Regex("LeftFoot|L Foot|LLegFoot|Foot.L");

		// The array includes this object's own transform and follows hierarchy order, so the first
		// matching transform wins each empty slot.
		Component[] componentsInChildren = base.GetComponentsInChildren(typeof(Transform));
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			Transform child = (Transform)componentsInChildren[i];
			// Each name fills at most one slot: the first pattern in the chain whose slot is still
			// empty. Slots already set in the inspector are kept.
			if (rightHandRegex.IsMatch(child.name) && this.Hand_R == null)
			{
				this.Hand_R = child;
			}
			else if (leftHandRegex.IsMatch(child.name) && this.Hand_L == null)
			{
				this.Hand_L = child;
			}
			else if (headRegex.IsMatch(child.name) && this.Head == null)
			{
				this.Head = child;
            }
            else if (rightFootRegex.IsMatch(child.name) && this.RightFoot == null)
            {
                this.RightFoot = child;
            }
            else if (leftFootRegex.IsMatch(child.name) && this.LeftFoot == null)
            {
                this.LeftFoot = child;
            }
        }
		// Feet are not registered, so AddProps accepts only Root, Head, Hand_R and Hand_L as bone
		// keys.
		this.Bones = new Hashtable();
		this.Bones.Add("Root", base.transform);
		if (this.Head != null)
		{
			this.Bones.Add("Head", this.Head);
		}
		if (this.Hand_R != null)
		{
			this.Bones.Add("Hand_R", this.Hand_R);
		}
		if (this.Hand_L != null)
		{
			this.Bones.Add("Hand_L", this.Hand_L);
		}
	}

	/// <summary>
	/// Returns true only when an item was spawned and placed at the right hand's InHand anchor; any
	/// earlier item is released first, even when this call then fails.
	/// </summary>
	public bool setInHand(string type)
	{
		this.unsetInHand();

        if (!Hand_R || type==string.Empty)
		{
			return false;
		}

		GameObject g = AssetsCtrl.Spawn("in_hands", type);
		if (g == null)
		{
			return false;
		}
		Transform item = g.transform;

		item.name = type;

		// The item is parented before the hand anchor is checked; without an anchor it goes back
		// to its pool and nothing is held.
		item.parent = this.Hand_R;

		Transform handAnchor = this.Hand_R.Find("InHand");
		if (handAnchor == null)
		{
			AssetsCtrl.Return(g);
			return false;
		}

		Transform itemAnchor = item.Find("InHand");
		// Worked example: hand anchor at local (0, 0.1, 0) and item anchor at (0, 0.05, 0) leave
		// the item at (0, 0.05, 0); the item then takes its own anchor's rotation instead of the
		// hand anchor's.
		item.localPosition = handAnchor.localPosition;
		item.localRotation = handAnchor.localRotation;
		if (itemAnchor != null)
		{
			Debug.Log("Drag weszlo");
			item.localRotation = itemAnchor.localRotation;
			item.localPosition -= itemAnchor.localPosition;
		}
		AudioSource audioSource = item.GetComponent<AudioSource>();
		if (audioSource != null && this.GUIGC != null)
		{
            // GUIGC is only set when Init ran with isEditor false; in the editor the item keeps its
            // own mute.
            audioSource.mute = !this.GUIGC.isSfxSoundEnabled();
		}
		this.inHand_R = item;
		if (this.inHand_R)
		{
			this.inHand_R.gameObject.SetActive(true);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Hands the held item back to its pool and clears the slot; does nothing when the hand is
	/// empty.
	/// </summary>
	public void unsetInHand()
	{
		if (this.inHand_R)
		{
			AssetsCtrl.Return(this.inHand_R.gameObject);

			this.inHand_R = null;
		}
    }

    /// <summary>
    /// Each call adds another FootStepCtrl to each found foot, so calling it twice leaves two on
    /// each foot.
    /// </summary>
    public void InitFootStep()
    {
        Debug.Log("Init foot step");
        if (this.RightFoot)
        {
            this.RightFoot.gameObject.AddComponent<FootStepCtrl>();
        }
        if (this.LeftFoot)
        {
            this.LeftFoot.gameObject.AddComponent<FootStepCtrl>();
        }
    }

    /// <summary>
    /// Needs a head bone, set in the inspector or found by Init.
    /// </summary>
    public Vector3 getHeadPos()
    {
        return Head.position;
    }

    /// <summary>
    /// Only hides the props; they stay in PROBS and under their bones, so a later AddProps with the
    /// same name shows them again without spawning.
    /// </summary>
    public void CleanAllProps()
    {
        foreach(Transform t in PROBS)
        {
            t.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// b is a key of the Bones table and p the prop name, used both as the pooled asset name and as
    /// the child's name under the bone.
    /// </summary>
    public void AddProps(string b, string p)
	{
        if (!Bones.ContainsKey(b)) return;

        Transform tBone = (Transform)Bones[b];
        Transform tBoneProp = tBone.Find(p);
        if (tBoneProp == null)
        {
            GameObject g = AssetsCtrl.Spawn("props", p);
            if (g == null)
            {
                return;
            }
            Transform spawned = g.transform;

            // The pose defaults to a PosRot built from the spawned object and is replaced by the
            // stored starting position for p when one exists.
            PosRot pose = new PosRot(spawned);
            if (AssetsCtrl.StartingPosition.ContainsKey(p))
            {
                AssetsCtrl.StartingPosition.TryGetValue(p, out pose);
            }

            // Places a copy of the spawned object under the bone, named as the prop so the next call
            // finds it; the spawned object itself goes back to its pool.
            tBoneProp = UnityEngine.Object.Instantiate<Transform>(spawned, Vector3.zero, Quaternion.identity);
            tBoneProp.name = p;
            tBoneProp.parent = tBone;
            tBoneProp.localPosition = pose.Position;
            tBoneProp.localRotation = pose.Rotation;
            AssetsCtrl.Return(g);
        }

        // Runs for both new and reused props, which brings back one hidden by CleanAllProps.
        tBoneProp.gameObject.SetActive(true);

        if (!PROBS.Contains(tBoneProp))
        {
            PROBS.Add(tBoneProp);
        }
    }
}
