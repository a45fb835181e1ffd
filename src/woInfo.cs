/*
 * Per-object record for a world object: ids, placement and health unpacked from a nested
 * ArrayList, plus references to the object's components and pool bookkeeping. setFromCOM fills the
 * fields, keeps the raw list in D and names the pool after Klasa. LookAt and setLay adjust the
 * object's rotation and layer.
 */
using System;
using System.Collections;
using UnityEngine;

public class woInfo : MonoBehaviour
{
	public int Type;
	public int WID;
	public int UID;
	public int SideID;
	public int SojID;
	public int KlubID;
	public int KlubTeamID;
	public int KrajID;
	public int TeamID;
	public int GoldTeamID;
	public int ParentWID;
	public Vector3 Pos;
	public Quaternion Rot;
	public int ZdrowieP;

	public Animator Anim;
	public Transform Avatar;
	public Avatar AV;
	public SimpleAnimation SA;
	public BattleTextSource BTS;
	public UltrasInfo UI;
	public CapsuleCollider CCol;
	public DestroyObjectCtrl DOC;
	public WatchDog WD;
	public RemoveCtrl removeCtrl;
	public NetworkInterpolatedTransform NIT;
	public LootCtrl LC;
	public ArrayList D;
	public AvatarColorCtrl ACC;
	public RgbMaskCtrl RMC;
	public RgbCtrl RC;
	public Glow Glow;
	public SoundCtrl SC;
	public UltrasController UC;
	public NJGMapItem MIT;
    public ArrayList tFFX = new ArrayList();
    public Spray Spray;
    public CrateController CrateCtrl;
    public AudioListenerCtrl ALCtrl;

    public string Klasa = string.Empty;
	public int CCol_Direction = 1;
	public Vector3 CCol_Center = Vector3.zero;

	public bool isPooled;
	public bool isFromPool;
	public int FromPoolCounter;
	public int DisabledCounter;

	public string PoolGroup = string.Empty;
	public string PoolName = string.Empty;

	/// <summary>
	/// Counts each time this component is disabled.
	/// </summary>
	private void OnDisable()
	{
		this.DisabledCounter++;
	}

	/// <summary>
	/// Expected layout: d[0] holds ints at 0 to 10, a list at 11 with a position and Euler angles
	/// as Vector3 values, and an int at 12; d[1][0] is the Klasa string. A cast throws if an entry
	/// has another type, leaving the earlier fields already set.
	/// </summary>
	public void setFromCOM(ArrayList d)
	{
		this.D = d;

		ArrayList ids = (ArrayList)this.D[0];
		this.Type = (int)ids[0];
		this.WID = (int)ids[1];
		this.UID = (int)ids[2];
		this.SideID = (int)ids[3];
		this.SojID = (int)ids[4];
		this.KlubID = (int)ids[5];
		this.KlubTeamID = (int)ids[6];
		this.KrajID = (int)ids[7];
		this.TeamID = (int)ids[8];
		this.GoldTeamID = (int)ids[9];
		this.ParentWID = (int)ids[10];

		ArrayList placement = (ArrayList)ids[11];
		// Slot 12 is read before the nested list in slot 11 is unpacked; the order does not matter
		// because both come from ids.
		this.ZdrowieP = (int)ids[12];

		this.Pos = (Vector3)placement[0];
		// The second placement entry is Euler angles in degrees, e.g. (0, 90, 0) gives a quarter
		// turn about Y.
		this.Rot = Quaternion.Euler((Vector3)placement[1]);

		ArrayList props = (ArrayList)this.D[1];
		this.Klasa = (string)props[0];

		this.PoolName = this.Klasa;
	}

	public static woInfo getFromCOM(ArrayList d)
	{
		woInfo wo = new woInfo();
		wo.setFromCOM(d);

		return wo;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void toPool()
	{
	}

    public void LookAt(woInfo woi)
    {
		// Only yaw is kept, so the object turns toward the target without tilting; a target above
		// it still leaves it upright.
		transform.LookAt(woi.transform);

		this.transform.rotation = Quaternion.Euler(new Vector3(0, transform.rotation.eulerAngles.y, 0));

	}

	/// <summary>
	/// Sets the layer of the root and of the Avatar transform's object only, not of their children.
	/// </summary>
	public void setLay(int l)
	{
		if (this.Avatar)
		{
			this.Avatar.gameObject.layer = l;
		}

		gameObject.layer = l;
	}
}
