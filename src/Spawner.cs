/*
 * Creates, recycles and registers the networked objects of a Unity scene. Most Spawn methods turn
 * a server data list D into a woInfo wrapper in the same way. genWO first reuses a wrapper from
 * POOL. Failing that, it takes or clones a scene object kept in CLEAN_PREFABS, or it loads the
 * asset by name. prepareWO then parents the model under a FighterPrefab instance as a child named
 * "Avatar". Each Spawn method calls setFromCOM, looks up or adds components only when the wrapper
 * is new, resets per-spawn state and registers the wrapper by WID. TimeToDie undoes this and
 * returns pooled wrappers to POOL, and OnLevelWasLoaded rebuilds CLEAN_PREFABS from tagged scene
 * objects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using UnityConstants;

public class Spawner : MonoBehaviour
{
    /// <summary>
    /// Live objects keyed by WID. The static helpers addWO, getWO and existWO reach it through
    /// instance, so they work only after Start has assigned that field.
    /// </summary>
    [HideInInspector]
    protected Dictionary<int, woInfo> WObyWID;
    /// <summary>
    /// Objects on any layer in this mask are destroyed at each level load; see OnLevelWasLoaded and
    /// FindGameObjectsWithLayer.
    /// </summary>
    public LayerMask RemoveLayers;
    
    /// <summary>
    /// Wrapper prefab for pooled, physics and loot objects. The spawn methods fetch woInfo,
    /// UltrasInfo, NetworkInterpolatedTransform and WatchDog from it, and they fetch its InfoBox
    /// and Text_Plume children when they place the info box.
    /// </summary>
    public Transform FighterPrefab;
    public GameObject ArrowClick;
    public Transform WorldEnterPrefab;
    
    public Transform[] FighterFX;
    /// <summary>
    /// Name-to-prefab lookup built from FighterFX in Start. SpawnFighter resolves the server's FX
    /// names here, and if two prefabs share a name, the later one wins.
    /// </summary>
    private Hashtable FighterFXbyName;

    // common pool
    public Transform blood;

    public Transform FXhit;
    public Transform FXhitMoreBlood;
    public Transform FXhitObject;

    public Transform[] HitSounds;
    public Transform[] Sounds;
    public AudioClip[] FootSteps;
    /// <summary>
    /// Name-to-sound lookup built by InitSounds. If two sounds share a name, the later one
    /// overwrites the earlier.
    /// </summary>
    public Hashtable SoundsByName;

    /// <summary>
    /// Static cache of animator controllers, shared by every Spawner. Neither clean nor
    /// OnLevelWasLoaded empties it, so loaded controllers outlive level changes.
    /// </summary>
    private static Dictionary<AnimCtrlID, RuntimeAnimatorController> AnimCtrls = new Dictionary<AnimCtrlID, RuntimeAnimatorController>();

    public Transform[] throwObjects;
    public Transform[] blows;

    // Halloween
    public Transform SpawnMePoint_Bats;

    private bool isLevelActive;
    /// <summary>
    /// Set in Start; every static accessor in this class dereferences it.
    /// </summary>
    private static Spawner instance;

    /// <summary>
    /// Group, then object name, to the scene objects collected at level load. Index 0 of each list
    /// stays as the template to clone. Each later entry is handed out once as it is and then
    /// removed.
    /// </summary>
    private Dictionary<string, Dictionary<string, List<Transform>>> CLEAN_PREFABS = new Dictionary<string, Dictionary<string, List<Transform>>>();
    /// <summary>
    /// Group, then pool name, to wrappers returned by TimeToDie. genWO takes from the front and
    /// TimeToDie appends at the back, so the wrapper returned earliest is reused first.
    /// </summary>
    private Dictionary<string, Dictionary<string, List<woInfo>>> POOL = new Dictionary<string, Dictionary<string, List<woInfo>>>();

    public static Spawner getInstance()
    {
        return instance;
    }

    /// <summary>
    /// Assigns the singleton before anything else so that the static lookups below work. It
    /// replaces both pool maps with fresh ones, so anything registered before Start is dropped.
    /// </summary>
    void Start()
    {
        instance = this;
        WObyWID = new Dictionary<int, woInfo>();
        CLEAN_PREFABS = new Dictionary<string, Dictionary<string, List<Transform>>>();
        POOL = new Dictionary<string, Dictionary<string, List<woInfo>>>();
        InitSounds();

        FighterFXbyName = new Hashtable();
        for (int a = 0; a < FighterFX.Length; a++)
        {
            Transform FFX = FighterFX[a];
            FighterFXbyName[FFX.name] = FFX;
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// Creates empty group and name entries on demand so callers can index POOL[g][n] without
    /// checking keys; an existing list is never replaced.
    /// </summary>
    private void TouchPool(string g, string n)
    {
        if (POOL.ContainsKey(g) == false)
        {
            POOL.Add(g, new Dictionary<string, List<woInfo>>());
        }
        if (POOL[g].ContainsKey(n) == false)
        {
            POOL[g].Add(n, new List<woInfo>());
        }
    }

    /// <summary>
    /// Same on-demand creation as TouchPool, but for the CLEAN_PREFABS map.
    /// </summary>
    private void TouchCleanPrefabs(string g, string n)
    {
        if (CLEAN_PREFABS.ContainsKey(g) == false)
        {
            CLEAN_PREFABS.Add(g, new Dictionary<string, List<Transform>>());
        }
        if (CLEAN_PREFABS[g].ContainsKey(n) == false)
        {
            CLEAN_PREFABS[g].Add(n, new List<Transform>());
        }
    }

    /// <summary>
    /// Returns a wrapper for group g and name n, trying three sources in order. The first is a
    /// recycled wrapper from POOL, marked isFromPool so the spawn methods skip their one-time
    /// component setup. The second is a scene object from CLEAN_PREFABS, and the third is a fresh
    /// asset load. A wrapper from either of the last two sources is marked pooled and stamped with
    /// g and n, so TimeToDie returns it to the same list.
    /// </summary>
    private woInfo genWO(string g, string n)
    {
        TouchPool(g, n);
        woInfo woi = null;
        // The lock is taken on the per-name list itself. It covers only the check-and-remove of
        // the front entry.
        lock (POOL[g][n])
        {
            if (POOL[g][n].Count > 0)
            {
                woi = POOL[g][n][0];
                POOL[g][n].RemoveAt(0);
                // FromPoolCounter counts how many times this wrapper has been reused.
                woi.isFromPool = true;
                woi.FromPoolCounter++;
            }
        }
        if (woi == null)
        {
            TouchCleanPrefabs(g, n);

            lock (CLEAN_PREFABS[g][n])
            {
                Transform cpt = null;
                // Example: if the list holds scene objects [A, B, C], the first two calls take C
                // and then B from index 1. Every call after that clones A, which is never removed.
                if (CLEAN_PREFABS[g][n].Count > 1)
                {
                    cpt = CLEAN_PREFABS[g][n][1];
                    CLEAN_PREFABS[g][n].RemoveAt(1);
                }
                else if (CLEAN_PREFABS[g][n].Count == 1)
                {
                    // The clone is placed far from the play area at (-1000, -1000, -1000). If the
                    // template was deactivated at level load, the clone starts inactive too, and
                    // prepareWO then activates its avatar.
                    cpt = Instantiate(CLEAN_PREFABS[g][n][0], new Vector3(-1000, -1000, -1000), Quaternion.identity);
                }
                if (cpt != null)
                {
                    woi = prepareWO(cpt);
                    woi.isFromPool = false;
                    woi.isPooled = true;
                    woi.PoolGroup = g;
                    woi.PoolName = n;
                }
            }
        }

        // Reached when the name has no pooled wrapper and no scene template; the model is then
        // loaded by name through AssetsCtrl.
        if (woi == null)
        {
            woi = prepareWO(n);
            woi.isFromPool = false;
            woi.isPooled = true;
            woi.PoolGroup = g;
            woi.PoolName = n;
        }

        return woi;
    }

    private woInfo prepareWO(string n)
    {
        // The lower-cased name is passed as the first argument and the name as given as the
        // second.
        GameObject go = AssetsCtrl.Spawn(n.ToLower(), n);
        Transform t = go.transform;
        return prepareWO(t);
    }

    /// <summary>
    /// Wraps a model in a new FighterPrefab instance and returns that instance's woInfo. Anim and
    /// Avatar point at the model, so the spawn methods treat every wrapper the same whatever the
    /// model came from.
    /// </summary>
    private woInfo prepareWO(Transform t)
    {
        // The wrapper is created away from the scene at (-1000, -1000, -1000). The spawn methods
        // move it to woi.Pos once setFromCOM has filled that value.
        Transform pclone = Instantiate(FighterPrefab, new Vector3(-1000, -1000, -1000), Quaternion.identity);
        woInfo woi = pclone.GetComponent<woInfo>();
        // getInHand looks the model up by this exact child name.
        t.name = "Avatar";
        t.parent = pclone;
        // Zeroing the local transform makes the model sit exactly on the wrapper's origin,
        // whatever its world position was before.
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;

        woi.Anim = t.GetComponent<Animator>();
        woi.Avatar = t;
        woi.Avatar.gameObject.SetActive(true);

        return woi;
    }

    private void InitSounds()
    {
        SoundsByName = new Hashtable();
        for (int a = 0; a < Sounds.Length; a++)
        {
            Transform sound = Sounds[a];
            SoundsByName[sound.name] = sound;
        }
    }

    public Transform getSound(string name)
    {
        // An unknown name returns null, because the Hashtable indexer gives null for a missing
        // key.
        return (Transform)SoundsByName[name];
    }

    public bool LevelActive()
    {
        return isLevelActive;
    }

    /// <summary>
    /// Setter overload: stores the flag and returns the new value.
    /// </summary>
    public bool LevelActive(bool a)
    {
        isLevelActive = a;
        return isLevelActive;
    }

    public static void addWO(woInfo woi)
    {
        // Dictionary.Add throws on a duplicate key, so a WID must be released through TimeToDie or
        // removeWO before it can be registered again.
        instance.WObyWID.Add(woi.WID, woi);
    }

    public static woInfo getWO(int wid)
    {
        woInfo found;
        // TryGetValue leaves found as null when the WID is not registered, so callers get null
        // rather than an exception.
        instance.WObyWID.TryGetValue(wid, out found);
        return found;
    }

    public static bool existWO(int wid)
    {
        return instance.WObyWID.ContainsKey(wid);
    }
    
    public void removeWO(int wid)
    {
        // The check keeps the call harmless when the WID was never registered or was already
        // removed.
        if (existWO(wid))
        {
            instance.WObyWID.Remove(wid);
        }
    }
    public static woInfo getMe()
    {
        // Looks up the local player's wrapper through Me.WID. After TimeToDie or clean sets Me.WID
        // to 0, this finds nothing unless some object is registered under WID 0.
        return getWO(Me.WID);
    }

    /// <summary>
    /// Coroutine: after delay seconds it places a plain copy of T at pos and mutes the copy's
    /// AudioSource when sound effects are off in the GUI. The copy is not registered in WObyWID.
    /// </summary>
    public IEnumerator SpawnOld(Transform T, Vector3 pos, float delay)
    {
        yield return new WaitForSeconds(delay);
        Transform Tclone = Instantiate(T, pos, Quaternion.identity);

        GUIGameController GUIGC = GUIGameController.getInstance();
        if (GUIGC.isSfxSoundEnabled() == false)
        {
            AudioSource AS = Tclone.GetComponent<AudioSource>();
            if (AS != null)
            {
                AS.mute = true;
            }
        }
    }

    /// <summary>
    /// D[1] holds the pool data. Index 0 is the pool name, 1 the animator id, 2 to 7 the colours
    /// and clothing, 8 the FX names, and 9 to 12 the props for Root, Head, Hand_R and Hand_L. D[3]
    /// holds the nick, then the sound's url, volume and length; D[4] is the club.
    /// </summary>
    public void SpawnFighter(woInfo iwo, ArrayList D)
    {
        // The casts below need the exact boxed types the layout describes (string, int, float,
        // ArrayList). Any mismatch throws InvalidCastException before a wrapper is taken from the
        // pool.
        ArrayList Dpools = (ArrayList)D[1];

        string pool = (string)Dpools[0];
        int animCtrlId = (int)Dpools[1];

        string InHand = (string)D[2];

        ArrayList soundData = (ArrayList)D[3];
        string nick = (string)soundData[0];
        string soundurl = (string)soundData[1];
        float soundvolume = (float)soundData[2];
        float soundlength = (float)soundData[3];

        ArrayList klub = (ArrayList)D[4];

        // The pool key comes from the incoming iwo, while identity, position and health come from
        // D through setFromCOM on the returned wrapper.
        woInfo woi = genWO("Fighters", iwo.PoolName);
        if (woi == null)
        {
            return;
        }
        // This has to come before the position, rotation, naming and isMe checks, because those
        // read Pos, Rot, WID and UID from the freshly filled wrapper.
        woi.setFromCOM(D);
        woi.transform.position = woi.Pos;
        woi.transform.rotation = woi.Rot;

        // wystarczy określić animację
        if (woi.Anim)
        {
            woi.Anim.runtimeAnimatorController = getAnimCtrl((AnimCtrlID)animCtrlId);
        }

        // Decides, for the rest of the method, whether this wrapper is the local player. That
        // choice sets the tag, the layer, the health colour, the camera, the audio listener, the
        // map marker and whether the WatchDog runs.
        bool isMe = Me.UID == woi.UID;

        woi.name = woi.WID + "";
        // The local player's avatar goes on the Default layer, and everyone else's goes on
        // MouseHitTest.
        if (isMe == true)
        {
            woi.tag = "Player";
            woi.Avatar.tag = "Player";
            woi.Avatar.gameObject.layer = Layers.Default;
        }
        else
        {
            woi.tag = "Fighter";
            woi.Avatar.tag = "Fighter";
            woi.Avatar.gameObject.layer = Layers.MouseHitTest;
        }

        // Runs once per wrapper. A wrapper reused from POOL already carries these references and
        // the added components, so adding them again would stack duplicate Glow, SoundCtrl and
        // other components.
        if (woi.isFromPool == false)
        {
            woi.UI = woi.GetComponent<UltrasInfo>();
            woi.AV = woi.Avatar.GetComponent<Avatar>();
            if (woi.AV)
            {
                woi.AV.Init(false);
            }

            woi.ACC = woi.Avatar.GetComponent<AvatarColorCtrl>();
            woi.RMC = woi.Avatar.GetComponent<RgbMaskCtrl>();
            woi.RC = woi.Avatar.GetComponent<RgbCtrl>();

            woi.Glow = (Glow)woi.Avatar.gameObject.AddComponent(typeof(Glow));
            woi.SA = (SimpleAnimation)woi.Avatar.gameObject.AddComponent(typeof(SimpleAnimation));
            woi.SC = (SoundCtrl)woi.Avatar.gameObject.AddComponent(typeof(SoundCtrl));
            woi.UC = (UltrasController)woi.gameObject.AddComponent(typeof(UltrasController));

            woi.NIT = woi.GetComponent<NetworkInterpolatedTransform>();
            woi.WD = woi.GetComponent<WatchDog>();
            // The WatchDog is also given the WID again further down on every spawn, because a
            // reused wrapper gets a new WID from setFromCOM.
            woi.WD.WID = woi.WID;

            woi.removeCtrl = (RemoveCtrl)woi.gameObject.AddComponent(typeof(RemoveCtrl));

            woi.CCol = woi.Avatar.GetComponent<CapsuleCollider>();
            // The capsule's original direction and centre are saved once here and restored on
            // every spawn below, so a reused fighter starts with the capsule shape it had when
            // first built.
            woi.CCol_Direction = woi.CCol.direction;
            woi.CCol_Center = woi.CCol.center;

            // 10 NJG MAP ===============================================================
            woi.MIT = (NJGMapItem)woi.gameObject.AddComponent(typeof(NJGMapItem));
            // 10 NJG MAP ===============================================================

            if (woi.CCol != null)
            {
                // The info box and plume sit 0.2 above the scaled capsule height. Example: a
                // height of 2 with a Y scale of 0.9 gives 2 × 0.9 + 0.2 = 2.0.
                float ypp = (woi.CCol.height) * woi.Avatar.localScale.y + 0.2f;
                Transform infoBox_t = woi.transform.Find("InfoBox").transform;
                infoBox_t.localPosition = new Vector3(0f, ypp, 0f);
                Transform text_Plume_t = woi.transform.Find("Text_Plume").transform;
                text_Plume_t.localPosition = new Vector3(0f, ypp, 0f);
            }

            woi.BTS = woi.GetComponentInChildren<BattleTextSource>();
        }
        // Runs on every spawn, new or reused, so these lines need CCol to be non-null.
        woi.CCol.direction = woi.CCol_Direction;
        woi.CCol.center = woi.CCol_Center;

        // Resets the UltrasInfo display from its pooled state, then fills it with the nick, SideID
        // and klub. The local player's own info box stays hidden.
        woi.UI.FromPool();
        woi.UI.Config(nick, woi.SideID, klub);
        woi.UI.ShowIt(!isMe);
        woi.UI.UpdateZdrowie(woi.ZdrowieP);

        // Health is drawn green for the local player and for anyone Me.isFriend accepts, and red
        // for everyone else.
        if (isMe == true || Me.isFriend(woi) == true)
        {
            woi.UI.setHPColor(Color.green);
        }
        else
        {
            woi.UI.setHPColor(Color.red);
        }



        if (woi.AV != null)
        {
            // Props from the wrapper's previous life are cleared first, because reused avatars
            // keep what was attached to them.
            woi.AV.CleanAllProps();

            // Each of Dpools[9] to Dpools[12] must be an ArrayList of strings. An empty list
            // simply attaches nothing to that bone.
            ArrayList rootProps = (ArrayList)Dpools[9];
            ArrayList headProps = (ArrayList)Dpools[10];
            ArrayList rightHandProps = (ArrayList)Dpools[11];
            ArrayList leftHandProps = (ArrayList)Dpools[12];

            foreach (string prop in rootProps)
            {
                woi.AV.AddProps("Root", prop);
            }
            foreach (string prop in headProps)
            {
                woi.AV.AddProps("Head", prop);
            }
            foreach (string prop in rightHandProps)
            {
                woi.AV.AddProps("Hand_R", prop);
            }
            foreach (string prop in leftHandProps)
            {
                woi.AV.AddProps("Hand_L", prop);
            }

            // Applies the held item named in D[2].
            woi.AV.setInHand(InHand);
        }

        if (isMe == true)
        {
            AudioListenerCtrl.Init(woi);
        }
        if (woi.ACC != null)
        {
            // Dpools[2] to Dpools[7] go to the colour controller. The mask controller uses
            // Dpools[4] to Dpools[7], and the RGB controller uses only Dpools[4] and Dpools[5].
            woi.ACC.SetColor((string)Dpools[2], (string)Dpools[3], (string)Dpools[4], (string)Dpools[5], (string)Dpools[6], (string)Dpools[7]);
        }

        if (woi.RMC != null)
        {
            woi.RMC.SetCiuch1((string)Dpools[4]);
            woi.RMC.SetCiuch2((string)Dpools[5]);
            woi.RMC.SetCiuch3((string)Dpools[6]);
            woi.RMC.SetCiuch4((string)Dpools[7]);
        }

        if (woi.RC != null)
        {
            woi.RC.SetCiuchy((string)Dpools[4], (string)Dpools[5]);
        }

        if (woi.Glow != null)
        {
            woi.Glow.Init();
            woi.Glow.OccluderOnOff(isMe);
        }

        if (woi.SC)
        {
            // Any sound still playing from the wrapper's previous life is stopped before the new
            // one starts.
            woi.SC.StopAll();
        }
        // An empty URL means this fighter has no sound to play.
        if (soundurl != string.Empty)
        {
            woi.SC.PlayUrl(soundurl, soundvolume, soundlength);
        }

        if (isMe == true)
        {
            woi.UC.setInstance();
        }

        woi.NIT.enabled = true;

        woi.WD.WID = woi.WID;
        // The WatchDog runs only for other players' fighters. It is given the current WID and
        // reset so that no state carries over from the wrapper's previous life.
        woi.WD.enabled = !isMe;
        woi.WD.Reset();

        woi.CCol.enabled = true;

        // 12 NJG MAP ===============================================================
        woi.MIT.enabled = false;
        // Map marker: type 1 for the local player, type 2 for others that Me.isSojusznik accepts,
        // and disabled for everyone else.
        if (isMe == true)
        {
            woi.MIT.enabled = true;
            woi.MIT.type = 1;
        }
        if (isMe == false && (Me.isSojusznik(woi) == true))
        {
            woi.MIT.enabled = true;
            woi.MIT.type = 2;
        }
        // 12 NJG MAP ===============================================================

        if (woi.AV != null)
        {
            woi.AV.initFootStep = false;
        }

        if (isMe == true)
        {
            PlayerCamera.SetTarget(woi.Avatar);
        }

        string my_level_name = AssetsCtrl.Mapa;
        // The bats effect spawns only for the local player, and only when the current map name
        // ends with "Halloween".
        if (isMe == true && my_level_name.EndsWith("Halloween"))
        {
            Instantiate(SpawnMePoint_Bats, woi.Pos, woi.Rot);
        }

        // A fighter that arrives with health at or below zero is moved to Default (out of
        // MouseHitTest), plays "dead" and has its info box hidden.
        if (iwo.ZdrowieP <= 0)
        {
            woi.Avatar.gameObject.layer = Layers.Default;
            woi.SA.playAnimation("dead");
            woi.UI.ShowIt(false);
        }

        // FX instances left from the wrapper's previous life are destroyed before the new list is
        // built. DestroyImmediate removes them within this call instead of at the end of the
        // frame.
        ArrayList fxNames = (ArrayList)Dpools[8];

        // tu sprzątanie starych FFX
        foreach (Transform oldFFX in woi.tFFX)
        {
            if (oldFFX != null)
            {
                Transform.DestroyImmediate(oldFFX.gameObject);
            }
        }
        woi.tFFX.Clear();
        for (int af = 0; af < fxNames.Count; af++)
        {
            string fxName = (string)fxNames[af];
            // A name that is not in FighterFX gives null here. Instantiate then throws, which
            // stops the spawn before the wrapper is activated or registered.
            Transform fx = (Transform)FighterFXbyName[fxName];
            Transform tFFX = Instantiate(fx);
            woi.tFFX.Add(tFFX);
            // The FX prefab's own world position is reused as an offset from the fighter's origin.
            // For example, a prefab stored at (0, 2, 0) ends up two units above the fighter.
            Vector3 fx_pos = fx.position;
            Debug.Log(fx_pos);
            tFFX.parent = woi.transform;
            tFFX.localPosition = fx_pos;
        }

        // Activation and registration come last, so the fighter only becomes findable by WID once
        // it is fully set up.
        woi.gameObject.SetActive(true);
        addWO(woi);
    }

    public void SpawnDestroyObject(woInfo iwo, ArrayList D)
    {
        ArrayList Dprops = (ArrayList)D[1];
        // Dprops[1] is the sound type that is stored on the UltrasInfo further down.
        string soundType = (string)Dprops[1];

        woInfo woi = genWO("DestroyObjects", iwo.PoolName);
        if (woi == null)
        {
            return;
        }

        woi.setFromCOM(D);

        woi.transform.position = woi.Pos;
        woi.transform.rotation = woi.Rot;

        // Unlike SpawnFighter, this registers the object before the setup below, so getWO already
        // finds it while the rest of this method runs.
        addWO(woi);
        woi.name = woi.WID + "";
        woi.tag = "DestroyObjects";
        woi.Avatar.tag = "DestroyObjects";
        woi.Avatar.gameObject.layer = Layers.MouseHitTest;

        // A destroy object that arrives with health at or below zero is moved to the Default
        // layer, out of MouseHitTest.
        if (woi.ZdrowieP <= 0)
        {
            woi.Avatar.gameObject.layer = Layers.Default;
        }
        if (woi.isFromPool == false)
        {
            woi.UI = woi.GetComponent<UltrasInfo>();
            woi.Glow = (Glow)woi.Avatar.gameObject.AddComponent(typeof(Glow));
            woi.DOC = (DestroyObjectCtrl)woi.Avatar.gameObject.AddComponent(typeof(DestroyObjectCtrl));
            if (woi.DOC)
            {
                woi.DOC.FirstInit();
            }

            woi.NIT = woi.transform.GetComponent<NetworkInterpolatedTransform>();
            woi.WD = woi.GetComponent<WatchDog>();

            woi.BTS = woi.GetComponentInChildren<BattleTextSource>();

            // Every AudioSource in the model gets its own SoundCtrl, and this happens only on
            // first creation.
            AudioSource[] ACL = woi.Avatar.GetComponentsInChildren<AudioSource>();
            foreach (AudioSource AC in ACL)
            {
                AC.gameObject.AddComponent(typeof(SoundCtrl));
            }

            Collider coll = woi.Avatar.GetComponent<Collider>();
            if (coll != null)
            {
                // bounds.max.y is a world-space height; the object's own height is taken off to
                // give the local Y of the info box.
                float ypp = coll.bounds.max.y - woi.transform.position.y + 0.2f;
                Transform infoBox_t = woi.transform.Find("InfoBox").transform;
                infoBox_t.localPosition = new Vector3(0f, ypp, 0f);
                Transform text_Plume_t = woi.transform.Find("Text_Plume").transform;
                text_Plume_t.localPosition = new Vector3(0f, ypp, 0f);
            }
        }

        // Destroy objects do not use network interpolation. The WatchDog does run for them, under
        // the new WID.
        woi.NIT.enabled = false;
        woi.WD.enabled = true;
        woi.WD.WID = woi.WID;
        woi.WD.Reset();

        if (woi.DOC)
        {
            woi.DOC.Init();
        }

        // IsMatch looks anywhere in the name, so the info box shows for any PoolName containing
        // "bar_". "tiki_bar" does not match, because nothing follows "bar".
        Regex rs = new Regex("bar_");
        woi.UI.ShowIt(rs.IsMatch(woi.PoolName));
        woi.UI.UpdateZdrowie(woi.ZdrowieP);

        // This call does not check whether DOC is set; the earlier if (woi.DOC) checks do not
        // guard it.
        woi.DOC.SetZdrowie(woi.ZdrowieP, false);

        woi.UI.SoundType = soundType;
        
        if (woi.Glow)
        {
            woi.Glow.Init();
        }

        woi.gameObject.SetActive(true);
    }

    public void SpawnDragObject(woInfo iwo, ArrayList D)
    {
        // D[2] and D[3] must be boxed bools. They decide whether network interpolation runs and
        // whether it follows a path.
        bool useNIT = (bool)D[2];
        bool usePath = (bool)D[3];

        woInfo woi = genWO("DragObjects", iwo.PoolName);
        if (woi == null)
        {
            return;
        }

        woi.setFromCOM(D);

        woi.transform.position = woi.Pos;
        woi.transform.rotation = woi.Rot;
        // The object is registered before the one-time component setup, as in SpawnDestroyObject.
        addWO(woi);

        if (woi.isFromPool == false)
        {
            woi.UI = woi.GetComponent<UltrasInfo>();
            woi.Glow = (Glow)woi.Avatar.gameObject.AddComponent(typeof(Glow));
            woi.NIT = woi.transform.GetComponent<NetworkInterpolatedTransform>();
            woi.WD = woi.GetComponent<WatchDog>();
            woi.BTS = woi.GetComponentInChildren<BattleTextSource>();

            woi.Avatar.gameObject.AddComponent(typeof(SoundCtrl));
        }

        woi.name = woi.WID + "";
        woi.tag = "DragObjects";
        woi.Avatar.tag = "DragObjects";
        // Drag objects are placed on MouseHitTest.
        woi.Avatar.gameObject.layer = Layers.MouseHitTest;

        woi.NIT.enabled = useNIT;
        woi.NIT.usePath = usePath;
        woi.WD.enabled = true;
        woi.WD.WID = woi.WID;
        woi.WD.Reset();

        if (woi.Glow)
        {
            woi.Glow.Init();
        }

        woi.gameObject.SetActive(true);
    }

    public void SpawnGameObject(woInfo iwo, ArrayList D)
    {
        // Same flow as SpawnDragObject, except that the object goes on the Default layer and takes
        // the GameObjects tag.
        bool useNIT = (bool)D[2];
        bool usePath = (bool)D[3];

        woInfo woi = null; 
        try {
            // Any exception from genWO is logged with the pool name, and the method then leaves at
            // the null check below.
            woi = genWO("GameObjects", iwo.PoolName);
        }
        catch (Exception e1) {
            Debug.LogError("SPAWN GameObject: " + iwo.PoolName + ", isFromPool:" + iwo.isFromPool);
        }

        if (woi == null)
        {
            return;
        }
        woi.setFromCOM(D);

        woi.transform.position = woi.Pos;
        woi.transform.rotation = woi.Rot;
        addWO(woi);

        if (woi.WID == 1313)
        {
            Debug.Log(">>> BALL: usePath: " + usePath);
        }

        if (woi.isFromPool == false)
        {
            woi.UI = (UltrasInfo)woi.GetComponent(typeof(UltrasInfo));
            woi.Glow = (Glow)woi.Avatar.gameObject.AddComponent(typeof(Glow));
            woi.NIT = woi.transform.GetComponent<NetworkInterpolatedTransform>();
            woi.WD = woi.GetComponent<WatchDog>();
            woi.BTS = woi.GetComponentInChildren<BattleTextSource>();

            woi.Avatar.gameObject.AddComponent(typeof(SoundCtrl));
        }

        woi.name = woi.WID + "";
        woi.tag = "GameObjects";
        woi.Avatar.tag = "GameObjects";
        woi.Avatar.gameObject.layer = Layers.Default;

        woi.NIT.enabled = useNIT;
        woi.NIT.usePath = usePath;
        woi.WD.enabled = true;
        woi.WD.WID = woi.WID;
        woi.WD.Reset();

        if (woi.Glow)
        {
            woi.Glow.Init();
        }
        
        woi.gameObject.SetActive(true);
    }

    public void SpawnSpray(woInfo iwo, ArrayList D)
    {
        // Pobranie nazwy sprayu po ktorej lki wiadomo jak go zmienić
        ArrayList Dprops = (ArrayList)D[1];
        // Dprops[1] is the spray name handed to Spray.SetUrl once the wrapper is ready.
        string sprayName = (string)Dprops[1];

        // Sprays share the GameObjects pool group, so they are keyed by PoolName alone within that
        // group.
        woInfo woi = genWO("GameObjects", iwo.PoolName);
        if (woi == null)
        {
            return;
        }

        woi.setFromCOM(D);

        woi.transform.position = woi.Pos;
        woi.transform.rotation = woi.Rot;
        addWO(woi);

        if (woi.isFromPool == false)
        {
            woi.UI = (UltrasInfo)woi.GetComponent(typeof(UltrasInfo));
            woi.Glow = (Glow)woi.Avatar.gameObject.AddComponent(typeof(Glow));
            woi.NIT = woi.transform.GetComponent<NetworkInterpolatedTransform>();
            woi.WD = woi.GetComponent<WatchDog>();
            woi.Spray = (Spray)woi.Avatar.gameObject.AddComponent(typeof(Spray));

            Renderer rr = woi.Avatar.transform.GetComponent<Renderer>();
            if (rr == null)
            {
                rr = woi.Avatar.GetComponentInChildren<Renderer>();
            }
            if (rr != null)
            {
                // The renderer gets its own copy of the shared material, so later changes to this
                // spray do not affect other renderers that used the same material. This happens
                // once per wrapper.
                rr.sharedMaterial = new Material(rr.sharedMaterial);
            }
        }

        woi.name = woi.WID + "";
        woi.tag = "Spray";
        woi.Avatar.tag = "Spray";
        // Spray objects get their own tag and are placed on MouseHitTest.
        woi.Avatar.gameObject.layer = Layers.MouseHitTest;

        woi.NIT.enabled = false;
        woi.WD.enabled = true;
        woi.WD.WID = woi.WID;
        woi.WD.Reset();

        woi.Spray.SetUrl(sprayName);

        if (woi.Glow)
        {
            woi.Glow.Init();
        }
        woi.gameObject.SetActive(true);
    }

    /// <summary>
    /// Same flow as SpawnSpray, but it adds no Glow, keeps the WatchDog disabled, uses the
    /// GameObjects tag and places the object on the Default layer.
    /// </summary>
    public void SpawnBarSpray(woInfo iwo, ArrayList D)
    {
        // Pobranie nazwy sprayu po ktorej lki wiadomo jak go zmienić
        ArrayList Dprops = (ArrayList)D[1];
        string sprayName = (string)Dprops[1];

        woInfo woi = genWO("GameObjects", iwo.PoolName);
        if (woi == null)
        {
            return;
        }

        woi.setFromCOM(D);

        woi.transform.position = woi.Pos;
        woi.transform.rotation = woi.Rot;
        addWO(woi);

        if (woi.isFromPool == false)
        {
            woi.UI = (UltrasInfo)woi.GetComponent(typeof(UltrasInfo));
            woi.NIT = woi.transform.GetComponent<NetworkInterpolatedTransform>();
            woi.WD = woi.GetComponent<WatchDog>();
            woi.Spray = (Spray)woi.Avatar.gameObject.AddComponent(typeof(Spray));

            Renderer rr = woi.Avatar.transform.GetComponent<Renderer>();
            if (rr == null)
            {
                rr = woi.Avatar.GetComponentInChildren<Renderer>();
            }
            if (rr != null)
            {
                rr.sharedMaterial = new Material(rr.sharedMaterial);
            }
        }

        woi.name = woi.WID + "";
        woi.tag = "GameObjects";
        woi.Avatar.tag = "GameObjects";
        woi.Avatar.gameObject.layer = Layers.Default;

        woi.NIT.enabled = false;
        woi.WD.enabled = false;
        woi.WD.WID = woi.WID;
        woi.WD.Reset();

        woi.Spray.SetUrl(sprayName);

        woi.gameObject.SetActive(true);
    }

    public void SpawnTuret(woInfo iwo, ArrayList D)
    {
        Transform tf_parent = null;

        // A turret with a parent is spawned only if the parent is already registered; otherwise
        // the method returns before anything is taken from the pool.
        if (iwo.ParentWID > 0)
        {
            if (!existWO(iwo.ParentWID))
            {
                return;
            }

            woInfo parent_woi = getWO(iwo.ParentWID);
            tf_parent = parent_woi.transform;

        }

        woInfo woi = null;
        try
        {
            woi = genWO("GameObjects", iwo.PoolName);
        }
        catch (Exception e1)
        {
            Debug.LogError("SPAWN SpawnTuret: " + iwo.PoolName + ", isFromPool:" + iwo.isFromPool);
        }

        if (woi == null)
        {
            return;
        }
        woi.setFromCOM(D);

        woi.transform.position = woi.Pos;
        woi.transform.rotation = woi.Rot;
        addWO(woi);

        if (woi.isFromPool == false)
        {
            woi.UI = (UltrasInfo)woi.GetComponent(typeof(UltrasInfo));
            woi.NIT = woi.transform.GetComponent<NetworkInterpolatedTransform>();
            woi.WD = woi.GetComponent<WatchDog>();
            woi.BTS = woi.GetComponentInChildren<BattleTextSource>();

            AudioSource[] ACL = woi.Avatar.GetComponentsInChildren<AudioSource>();
            foreach (AudioSource AC in ACL)
            {
                AC.gameObject.AddComponent(typeof(SoundCtrl));
            }
        }

        woi.name = woi.WID + "";
        woi.tag = "GameObjects";
        woi.Avatar.tag = "GameObjects";
        woi.Avatar.gameObject.layer = Layers.Default;

        woi.NIT.enabled = true;
        // Interpolation stays enabled, with UpdatePosition switched off, for turrets.
        woi.NIT.UpdatePosition = false;
        woi.WD.enabled = true;
        woi.WD.WID = woi.WID;
        woi.WD.Reset();

        // The turret is first parented to the parent's root, and then moved under the first
        // descendant named "Bone_" plus its PoolName. For example, PoolName "gun" looks for
        // "Bone_gun". If no such bone exists, the turret stays under the root at its world
        // position.
        if (tf_parent != null)
        {
            woi.transform.parent = tf_parent;

            // The Transform search also returns tf_parent itself, so the root can match when its
            // name is the bone name.
            Component[] children = tf_parent.GetComponentsInChildren(typeof(Transform));

            foreach (Transform child in children)
            {
                if (child.name == "Bone_" + woi.PoolName)
                {
                    woi.transform.parent = child;
                    // Once the turret is on the bone, its local position is zeroed so it sits
                    // exactly on that bone.
                    woi.transform.localPosition = Vector3.zero;
                    break;
                }
            }
        }

        woi.gameObject.SetActive(true);
    }

    /// <summary>
    /// Starts the delayed hand-item change and returns at once; the change happens in
    /// setInHandDelay after delay seconds.
    /// </summary>
    public void setInHand(int WIDF, int WIDD, string type, float delay)
    {
        StartCoroutine(setInHandDelay(WIDF, WIDD, type, delay));
    }
    public IEnumerator setInHandDelay(int WIDF, int WIDD, string type, float delay)
    {
        yield return new WaitForSeconds(delay);



        // Nothing happens if fighter WIDF was removed or has no AV while the coroutine waited.
        if (!existWO(WIDF))
        {
            yield break;
        }

        woInfo foundWOi = getWO(WIDF);

        if (!foundWOi.AV)
        {
            yield break;
        }

        bool add = foundWOi.AV.setInHand(type);

        // The Idle float is set to 1 only when setInHand reports that the item was added.
        if (add == true)
        {
            foundWOi.Anim.SetFloat("Idle", 1.0f);
        }

        // The object WIDD is retired whether or not the item was added, but only if the fighter
        // was still present.
        TimeToDie(WIDD);
    }

    public void unsetInHand(int WIDF, string type, float delay)
    {
        StartCoroutine(unsetInHandDelay(WIDF, type, delay));
    }
    /// <summary>
    /// Clears the held item after delay seconds and sets the Idle float back to 0; it does nothing
    /// if the fighter is gone by then.
    /// </summary>
    public IEnumerator unsetInHandDelay(int WIDF, string type, float delay)
    {
        yield return new WaitForSeconds(delay);

        if (!existWO(WIDF))
        {
            yield break;
        }

        woInfo foundWOi = getWO(WIDF);

        if (!foundWOi)
        {
            yield break;
        }
        if (foundWOi.AV)
        {
            foundWOi.AV.unsetInHand();
        }

        if (foundWOi.Anim)
        {
            foundWOi.Anim.SetFloat("Idle", 0.0f);
        }
    }



    /// <summary>
    /// This overload takes a short WID and works at once, without a coroutine. It returns early
    /// when the WID is unknown.
    /// </summary>
    public void unsetInHand(short WIDF)
    {
        if (!existWO(WIDF))
        {
            return;
        }

        cleanInHand(getWO(WIDF));
    }

    public void cleanInHand(woInfo wo)
    {
        if (wo.AV == null)
        {
            return;
        }
    }

    /// <summary>
    /// Returns the child named type under the right hand of the fighter's "Avatar" model. It
    /// returns null when the fighter, its Avatar component, its Hand_R or the item is missing.
    /// </summary>
    public Transform getInHand(int WIDF, string type)
    {


        if (!existWO(WIDF))
        {
            return null;
        }

        Transform woNode = getWO(WIDF).transform;
        Transform HR = null;

        Avatar av = woNode.Find("Avatar").GetComponent<Avatar>();
        if (av != null && av.Hand_R != null)
        {
            HR = av.Hand_R;
        }


        if (HR != null)
        {
            Transform item = HR.Find(type);
            if (item != null)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Crate objects follow the same flow as SpawnGameObject, but they add a CrateController on
    /// first creation and keep the UI, NIT and WatchDog off.
    /// </summary>
    public void SpawnSkrzynkaObject(woInfo iwo, ArrayList D)
    {
        woInfo woi = null;
        try
        {
            woi = genWO("SkrzynkaObjects", iwo.PoolName);
        }
        catch (Exception e1)
        {
            Debug.LogError("SPAWN SkrzynkaObjects: " + iwo.PoolName + ", isFromPool:" + iwo.isFromPool);
        }

        if (woi == null)
        {
            return;
        }
        woi.setFromCOM(D);

        woi.transform.position = woi.Pos;
        woi.transform.rotation = woi.Rot;
        addWO(woi);

        if (woi.isFromPool == false)
        {
            woi.UI = (UltrasInfo)woi.GetComponent(typeof(UltrasInfo));
            woi.Glow = (Glow)woi.Avatar.gameObject.AddComponent(typeof(Glow));
            woi.NIT = woi.transform.GetComponent<NetworkInterpolatedTransform>();
            woi.WD = woi.GetComponent<WatchDog>();
            woi.CrateCtrl = (CrateController)woi.gameObject.AddComponent(typeof(CrateController));
        }

        woi.name = woi.WID + "";
        woi.tag = "SkrzynkaObjects";
        woi.Avatar.tag = "SkrzynkaObjects";
        // Crates are placed on MouseHitTest.
        woi.Avatar.gameObject.layer = Layers.MouseHitTest;

        woi.UI.ShowIt(false);
        woi.NIT.enabled = false;
        woi.WD.enabled = false;

        woi.WD.WID = woi.WID;
        woi.WD.Reset();

        if (woi.Glow)
        {
            woi.Glow.Init();
        }
        woi.gameObject.SetActive(true);
    }

    /// <summary>
    /// Physics objects are not pooled. Each call builds a new FighterPrefab wrapper at iwo.Pos and
    /// loads the model named by Dprops[0].
    /// </summary>
    public void SpawnPhysicsObjects(woInfo iwo, ArrayList D)
    {
        ArrayList Dprops = (ArrayList)D[1];
        string klasa = (string)Dprops[0];

        Transform parent = null;
        Transform child = null;

        parent = Instantiate(FighterPrefab, iwo.Pos, Quaternion.identity);
        woInfo woi = parent.GetComponent<woInfo>();
        woi.setFromCOM(D);
        addWO(woi);

        GameObject newWO = AssetsCtrl.Spawn(klasa);
        child = newWO.transform;

        child.position = iwo.Pos;

        // Keeps the model's own X and Z tilt but clears its Y heading, so the facing comes only
        // from the parent rotation set below.
        child.rotation = Quaternion.Euler(child.rotation.eulerAngles.x, 0, child.rotation.eulerAngles.z);

        child.name = "Avatar";
        child.gameObject.SetActive(true);
        child.parent = parent;

        // The parent is rotated only after the model is attached. Because the parent was at
        // identity until now, the model turns with it to iwo.Rot.
        parent.rotation = iwo.Rot;
        woi.Glow = (Glow)child.gameObject.AddComponent(typeof(Glow));
        if (woi.Glow)
        {
            woi.Glow.Init();
        }


        // The object is named after iwo.WID, while the registry key comes from setFromCOM(D).
        parent.name = (iwo.WID + "");
        child.gameObject.layer = Layers.MouseHitTest;

        parent.tag = "PhysicsObjects";
        child.tag = "PhysicsObjects";

        UltrasInfo foundUI = parent.GetComponent<UltrasInfo>();
        foundUI.ShowIt(false);

        NetworkInterpolatedTransform foundNIT = parent.GetComponent<NetworkInterpolatedTransform>();
        foundNIT.enabled = true;

        WatchDog foundWD = parent.GetComponent<WatchDog>();
        foundWD.enabled = true;

        woi.BTS = parent.GetComponentInChildren<BattleTextSource>();

        woi.WD = foundWD;
        woi.NIT = foundNIT;
    }

    /// <summary>
    /// Works like SpawnPhysicsObjects, but takes its WID, asset name and placement as arguments. It
    /// tags the object Loot, keeps the NIT and WatchDog off, and picks up the model's LootCtrl.
    /// </summary>
    public void SpawnLootObject(ArrayList D, int wid, string klasa, Vector3 position, Quaternion rotation)
    {
        Transform parent = null;
        Transform child = null;

        parent = Instantiate(FighterPrefab, position, Quaternion.identity);
        woInfo woi = parent.GetComponent<woInfo>();
        woi.setFromCOM(D);
        addWO(woi);

        GameObject newWO = AssetsCtrl.Spawn(klasa);
        child = newWO.transform;

        child.position = position;

        child.rotation = Quaternion.Euler(child.rotation.eulerAngles.x, 0, child.rotation.eulerAngles.z);

        child.name = "Avatar";
        child.gameObject.SetActive(true);
        child.parent = parent;

        parent.rotation = rotation;
        woi.Glow = (Glow)child.gameObject.AddComponent(typeof(Glow));
        if (woi.Glow)
        {
            woi.Glow.Init();
        }


        parent.name = (wid + "");
        child.gameObject.layer = Layers.MouseHitTest;

        parent.tag = "Loot";
        child.tag = "Loot";

        UltrasInfo foundUI = parent.GetComponent<UltrasInfo>();
        foundUI.ShowIt(false);

        NetworkInterpolatedTransform foundNIT = parent.GetComponent<NetworkInterpolatedTransform>();
        foundNIT.enabled = false;

        WatchDog foundWD = parent.GetComponent<WatchDog>();
        foundWD.enabled = false;

        woi.BTS = parent.GetComponentInChildren<BattleTextSource>();

        woi.WD = foundWD;
        woi.NIT = foundNIT;

        woi.LC = child.GetComponent<LootCtrl>();
    }

    public IEnumerator SpawnThrowObject(ArrayList D, int wid, int widUser, int widTarget, Vector3 pos, string klasa, float speed, Vector3 toPos, float stayStage)
    {
        // The fixed 0.3 second wait comes before the hand item is read, so the projectile starts
        // from where the hand is after that wait.
        yield return new WaitForSeconds(0.3f);

        Transform inHand = getInHand(widUser, klasa);

        Quaternion rot = Quaternion.identity;

        // If the user holds no item of this name, the projectile starts at the given pos with no
        // rotation.
        if (inHand != null)
        {
            pos = inHand.position;
            rot = inHand.rotation;
        }

        GameObject go = AssetsCtrl.Spawn(klasa);
        Transform pclone = go.transform;
        pclone.position = pos;
        pclone.rotation = rot;

        // The woInfo is created on the thrown model if it has none, so the projectile can be
        // registered by WID.
        woInfo woi = (woInfo)pclone.GetComponent(typeof(woInfo));

        if (woi == null)
        {
            woi = (woInfo)pclone.gameObject.AddComponent(typeof(woInfo));
        }
        woi.WID = wid;
        addWO(woi);

        // unsetInHand goes through a coroutine. Even with a delay of 0, the hand item is cleared
        // after this method has moved on, not at this line.
        unsetInHand(widUser, klasa, 0.0f);

        pclone.name = wid + "";

        Debug.Log(">>>>> THROW: " + wid);

        // The thrown asset is expected to carry a ThrowObj, which gets the user WID (as a string),
        // the target WID and the class before throwMe starts the flight.
        ThrowObj throwObj = (ThrowObj)pclone.GetComponent(typeof(ThrowObj));

        go.SetActive(true);

        throwObj.userWID = widUser + "";
        throwObj.TargetWID = widTarget;
        throwObj.klasa = klasa;
        throwObj.throwMe(speed, toPos, stayStage);

        // The projectile's AudioSource is muted when sound effects are off in the GUI.
        GUIGameController GUIGC = GUIGameController.getInstance();
        if (GUIGC.isSfxSoundEnabled() == false)
        {
            AudioSource AS = pclone.GetComponent<AudioSource>();
            if (AS != null)
            {
                AS.mute = true;
            }

        }
    }

    public void SpawnWorldEnter(ArrayList D, int wid, Vector3 Pos, string WorldID)
    {
        // World entrances are not pooled; each call creates a new WorldEnterPrefab instance and
        // registers it.
        Transform we_clone = Instantiate(WorldEnterPrefab, Pos, Quaternion.identity);
        woInfo woi = (woInfo)we_clone.GetComponent(typeof(woInfo));

        if (woi == null)
        {
            woi = (woInfo)we_clone.gameObject.AddComponent(typeof(woInfo));
        }

        woi.setFromCOM(D);
        addWO(woi);

        we_clone.name = wid + "";
        we_clone.tag = "WorldEnter";

        woi.WD = we_clone.GetComponent<WatchDog>();
    }

    public void SpawnFlag(int wid, Vector3 Pos, string IDK)
    {
    }

    /// <summary>
    /// Retires object wid. It clears Me.WID if the object is the local player, unregisters it,
    /// deactivates it and resets its state. Pooled wrappers are returned to POOL, and other objects
    /// are destroyed.
    /// </summary>
    public void TimeToDie(int wid)
    {
        // Me.WID is cleared even when wid is no longer registered.
        if (Me.WID == wid)
        {
            Me.WID = 0;
        }

        if (!existWO(wid))
        {
            return;
        }

        woInfo woi = getWO(wid);

        // The object is removed from the registry before its teardown, so lookups made during
        // toPool no longer find it.
        removeWO(wid);

        if (woi == null)
        {
            Debug.LogError("TimeToDie woi==null, WID: "+wid);
            return;
        }

        woi.gameObject.SetActive(false);

        // toPool resets the woInfo, and UltrasInfo and DestroyObjectCtrl, when present, reset
        // their own state.
        woi.toPool();

        if (woi.UI)
        {
            woi.UI.ToPool();
        }
        if (woi.DOC)
        {
            woi.DOC.ToPoll();
        }

        // Zeroing WID and ParentWID means a pooled wrapper cannot be mistaken for the object it
        // represented.
        woi.WID = 0;
        woi.ParentWID = 0;
        if (woi.WD != null)
        {
            woi.WD.enabled = false;
        }

        // Wrappers not created through genWO are destroyed instead of pooled.
        if (woi.isPooled == false)
        {
            DestroyImmediate(woi.gameObject);
            return;
        }

        // TouchPool ensures the list exists even if the level was reloaded after this wrapper was
        // handed out.
        TouchPool(woi.PoolGroup, woi.PoolName);

        POOL[woi.PoolGroup][woi.PoolName].Add(woi);

        // no tylko wyrzucam bo ten comPacket jest juz nieaktualny
        comMove.QueueToServ.Remove(wid);
    }

    /// <summary>
    /// Called by Unity after a scene loads. It drops both pools, destroys objects on RemoveLayers
    /// and the CordPoints and FlagObjects tags, and turns the scene's spawnable objects into
    /// templates for genWO.
    /// </summary>
    private void OnLevelWasLoaded(int level)
    {
        Debug.Log("SPAWNER OnLevelWasLoaded - Czyszczenie smieci");

        POOL = new Dictionary<string, Dictionary<string, List<woInfo>>>();
        CLEAN_PREFABS = new Dictionary<string, Dictionary<string, List<Transform>>>();

        if (RemoveLayers != null && RemoveLayers != 0)
        {
            GameObject[] gos = FindGameObjectsWithLayer(RemoveLayers);
            if (gos != null && gos.Length > 0)
            {
                foreach (GameObject go in gos)
                {
                    if (go != null)
                    {
                        Destroy(go);
                    }
                }
            }
        }


        // FindGameObjectsWithTag returns only active objects.
        List<String> tagsToDelete = new List<string>();
        tagsToDelete.Add("CordPoints");
        tagsToDelete.Add("FlagObjects");
        foreach(string tagName in tagsToDelete) {
            GameObject[] tagged = GameObject.FindGameObjectsWithTag(tagName);
            foreach (GameObject go in tagged)
            {
                Destroy(go);
            }
        }

        // These names are filed under the GameObjects group whatever their tag, so
        // genWO("GameObjects", name) finds them.
        List<String> LNoPoolable = new List<string>();
        LNoPoolable.Add("tiki_bar");
        LNoPoolable.Add("FoV_bar");
        LNoPoolable.Add("OOSF_bar");
        LNoPoolable.Add("TNT_bar");
        LNoPoolable.Add("OSFP7_bar");
        List<String> cleanPrefabTags = new List<string>();
        cleanPrefabTags.Add("GameObjects");
        cleanPrefabTags.Add("DestroyObjects");
        cleanPrefabTags.Add("DragObjects");
        cleanPrefabTags.Add("SkrzynkaObjects");
        
        // Each active object with one of these tags is stored by group and name, then deactivated.
        // The first one found for a name becomes the permanent clone template at index 0.
        foreach (string tagName in cleanPrefabTags)
        {
            GameObject[] tagged = GameObject.FindGameObjectsWithTag(tagName);
            foreach (GameObject go in tagged)
            {
                String name_obj = go.transform.name;
                String poolGroup = tagName;
                if (LNoPoolable.Contains(name_obj) == true)
                {
                    poolGroup = "GameObjects";
                }

                TouchCleanPrefabs(poolGroup, name_obj);

                CLEAN_PREFABS[poolGroup][name_obj].Add(go.transform);
                go.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Scans every active GameObject and keeps those whose layer bit is set in the mask. It returns
    /// null, not an empty array, when nothing matches.
    /// </summary>
    private GameObject[] FindGameObjectsWithLayer(LayerMask layermask)
    {
        GameObject[] allGameObjects = FindObjectsOfType<GameObject>();
        List<GameObject> gosWithLayer = new List<GameObject>();
        for (int i = 0; i < allGameObjects.Length; i++)
        {
            if (IsInLayerMask(allGameObjects[i].layer, layermask))
            {
                gosWithLayer.Add(allGameObjects[i]);
            }
        }

        if (gosWithLayer.Count == 0)
        {
            return null;
        }

        return gosWithLayer.ToArray();
    }

    public static bool IsInLayerMask(int layer, LayerMask layermask)
    {
        // ORing in the layer's bit leaves the mask unchanged only if that bit was already set.
        // Example: for mask 256, layer 8 gives 256 | 256 = 256 (true), and layer 9 gives 256 | 512
        // = 768 (false).
        return layermask == (layermask | (1 << layer));
    }

    /// <summary>
    /// Resets Me.WID, the WID registry and both pools, then calls Spray.Clean. It does not destroy
    /// or deactivate any object that was registered before.
    /// </summary>
    public void clean()
    {
        Me.WID = 0;
        Debug.Log("Spawner Clean, me wid to 0");

        WObyWID = new Dictionary<int, woInfo>();
        CLEAN_PREFABS = new Dictionary<string, Dictionary<string, List<Transform>>>();
        POOL = new Dictionary<string, Dictionary<string, List<woInfo>>>();

        Spray.Clean(); 
    }

    public IEnumerator BloodCreate(Vector3 pos, Quaternion rot, float delay)
    {
        yield return new WaitForSeconds(delay);
        // The blood effect is always placed at height 1.8, whatever pos.y is.
        Instantiate(blood, new Vector3(pos.x, 1.8f, pos.z), rot);
    }

    public static RuntimeAnimatorController getAnimCtrl(int aid)
    {
        return getAnimCtrl((AnimCtrlID)aid);
    }
    /// <summary>
    /// Loads the controller named after the enum value from the "animations" assets on first use. A
    /// null result is cached too, so a missing controller is logged once and null is returned on
    /// every later call.
    /// </summary>
    public static RuntimeAnimatorController getAnimCtrl(AnimCtrlID acid)
    {
        if (!AnimCtrls.ContainsKey(acid))
        {
            RuntimeAnimatorController RAC = AssetsCtrl.get<RuntimeAnimatorController>("animations", acid + "");
            if (RAC == null)
            {
                Debug.LogError(">>>>> RAC NULL: " + acid);
            }
            AnimCtrls.Add(acid, RAC);
        }
        return AnimCtrls[acid];
    }
}
