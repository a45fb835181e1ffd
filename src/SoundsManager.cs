/*
 * Plays positioned sound effects by name through a reusable pool of 3D AudioSources, and ties
 * audio mixer groups to volumes saved in PlayerPrefs. Awake sets the singleton, keeps the object
 * across scene loads, and waits for AssetsCtrl.onComplete to build the name table. Start binds the
 * mixer groups and restores saved volumes. Play checks the name and the GUI effects switch, and a
 * coroutine waits out the delay and picks a clip. PlaySfxAtPoint then borrows a source, which
 * DisableAfterPlay returns to the queue when the clip ends.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

public class SoundsManager : MonoBehaviour
{
    GUIGameController GUIGC;
    Spawner SPAWNER;
    public Hashtable SoundsByName;
    public AudioSource UI;
    static SoundsManager instance;
    /// <summary>
    /// Static, so the mapping outlives this instance and is shared by SFX and SoundGroup.
    /// </summary>
    private static Dictionary<SoundsGroupID,AudioMixerGroup> SoundGroups = new Dictionary<SoundsGroupID, AudioMixerGroup>();
    public AudioMixer m_AudioMixer;
    private Queue<AudioSource> audioPool = new Queue<AudioSource>();
    int poolNR = 1;
    public static AudioMixerGroup SFX 
    {
        get {return SoundGroup(SoundsGroupID.SFX); }
    }
    public static AudioMixerGroup SoundGroup(SoundsGroupID id) 
    {
        if (!SoundGroups.ContainsKey(id)) return null;
        else return SoundGroups[id];
    }

    public static float Volume(SoundsGroupID id, float newVolume) 
    {
        // Linear volume becomes decibels as 20·log10: 1 gives 0 dB and 0.5 about -6 dB, while 0 is
        // clamped to 0.0001, giving -80 dB. The linear value is what gets saved.
        float volumeDB = Mathf.Log10(Mathf.Max(newVolume,0.0001f)) * 20;
        // This only has an effect if the mixer exposes a parameter named "Volume_" followed by the
        // group ID.
        instance.m_AudioMixer.SetFloat("Volume_"+id, volumeDB);
        PlayerPrefs.SetFloat("Volume_"+id, newVolume);  
        return Volume(id);
    }
    public static float Volume(SoundsGroupID id) 
    {
        float f;
        // Converts the mixer's decibels back to linear, so -6 dB reads as about 0.5; a missing
        // parameter reads as 0.
        if(instance.m_AudioMixer.GetFloat("Volume_"+id.ToString(),out f))
        {   
            float volume = Mathf.Pow(10,f/20);
            return volume;
        }
        return 0;
    }
    public static SoundsManager getInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this.gameObject);
        AssetsCtrl.onComplete += InitSounds;
    }
    
    public static T ParseEnum<T>(string value) where T:struct
    {        
        try{
            // Matching ignores case; a string that names no member yields default(T).
            return (T) System.Enum.Parse(typeof(T), value, true);
        }
        catch (ArgumentException){        
            return default(T);
        }
    }
    void Start()
    {
        GUIGC = GUIGameController.getInstance();
        SPAWNER = Spawner.getInstance();
        
        // An empty path returns every group in the mixer, and each group whose name parses to an
        // ID other than None is registered.
        AudioMixerGroup[] groups = m_AudioMixer.FindMatchingGroups(string.Empty);
        foreach(AudioMixerGroup group in groups)
        {
            SoundsGroupID id = ParseEnum<SoundsGroupID>(group.name);
            if(id==SoundsGroupID.None) continue;           
            // The dictionary is static, so a second manager's Start replaces the groups.
            SoundGroups[id] = group;      
            // A saved volume defaults to 1 and is written to the mixer only when it differs from
            // the mixer's current value.
            float vol = PlayerPrefs.GetFloat("Volume_"+id.ToString(),1.0f);
                    
            if(Volume(id) != vol ) 
            {
                Debug.Log("SET VOLUME: " + id+vol);
                Volume(id,vol);
            }
            Debug.Log("AudioMixerGroup: " + id +" " +Volume(id));
        }
    }

    void InitSounds()
    {

        Debug.Log("========== SoundManager: getSounds from AssetContainer");
        // Single clips are stored first and group arrays second, so a group that shares a clip's
        // name replaces it. Before this runs, SoundsByName is null.
        SoundsByName = new Hashtable();

        List<AudioClip> SoundsClip = AssetsCtrl.getAll<AudioClip>("sounds");
        Debug.Log("SoundsClip: " + SoundsClip.Count);
        foreach (AudioClip acl in SoundsClip)
        {
            SoundsByName[acl.name] = acl;
        }

        List<GameObject> groupObjects = AssetsCtrl.getAll<GameObject>("sounds_group");
        List<SoundsGroup> groups = new List<SoundsGroup>();
        foreach (GameObject groupObject in groupObjects)
        {
            SoundsGroup group = groupObject.GetComponent<SoundsGroup>();
            if (group != null)
            {
                groups.Add(group);
            }
        }
        Debug.Log("SoundsGroup: " + groups.Count);
        foreach (SoundsGroup group in groups)
        {
            SoundsByName[group.name] = group.Sounds;
        }
    }




    public void Play(string name, woInfo woi, float delay)
    {
        // The height is fixed at 1.8, while x and z follow the object.
        Vector3 pos = new Vector3(woi.transform.position.x, 1.8f, woi.transform.position.z);
        Play(name, pos, delay);
    }

    public void Play(string name, Vector3 pos, float delay)
    {

        if (!SoundsByName.ContainsKey(name))
        {
            Debug.LogError("BrakAudio: " + name);
            return;
        }

        // The name check comes first, so unknown names are logged even when effects are switched
        // off.
        if (GUIGC != null && !GUIGC.isSfxSoundEnabled()) return;

        StartCoroutine(PlayAfterDelay(name, pos, delay));
    }
    public IEnumerator PlayAfterDelay(string name, Vector3 pos, float delay)
    {
        yield return new WaitForSeconds(delay);
        
        AudioClip ac = null;
        // An entry is either one clip or a SoundsGroup array. Integer Range excludes its upper
        // bound, so three clips give index 0, 1 or 2.
        if (SoundsByName[name].GetType() == typeof(AudioClip)) {
            ac = (AudioClip)SoundsByName[name];
        } else if (SoundsByName[name].GetType() == typeof(AudioClip[])) {
            AudioClip[] acs = (AudioClip[])SoundsByName[name];
            int n = UnityEngine.Random.Range(0, acs.Length);
            ac = acs[n];
        }
        if (ac != null) {
            PlaySfxAtPoint(ac, pos);
        }

    }

    public void PlaySfxAtPoint(AudioClip clip, Vector3 position)
    {
        AudioSource source = GetNextAudioSource();
        source.transform.position = position;
        source.clip = clip;
        // The volume is reset because pooled sources are reused.
        source.volume = 1.0f;
        source.gameObject.SetActive(true);
        source.Play();
        // The source goes back to the pool after clip.length seconds, so overlapping sounds each
        // hold their own source.
        StartCoroutine(DisableAfterPlay(source, clip.length));

    }

    AudioSource CreateNewAudioSource() {
        GameObject go = new GameObject("SFX_" + poolNR++);
        go.transform.SetParent(transform);
        AudioSource source = go.AddComponent<AudioSource>();        
        // New sources go to SFX, play fully in 3D, and start inactive until PlaySfxAtPoint
        // activates them; they are named SFX_1, SFX_2 and so on.
        source.outputAudioMixerGroup = SFX;
        source.spatialBlend = 1;     
        source.playOnAwake = false;
        go.SetActive(false);
        return source;
    }        
    IEnumerator DisableAfterPlay(AudioSource source, float delay) 
    {
        yield return new WaitForSeconds(delay);
        source.Stop();
        source.gameObject.SetActive(false);
        audioPool.Enqueue(source);
    }

    AudioSource GetNextAudioSource() {
        AudioSource source = null; 
        if (audioPool.Count > 0)
        {
            source = audioPool.Dequeue();             
        }
        if (source == null)
        {
            source = CreateNewAudioSource();
        }
        return source;
    }

    public static void PlayUI(AudioClip ac)
    {
        instance.UI.PlayOneShot(ac);
    }

    void OnLevelWasLoaded(int level){
        Debug.Log("GameCtrl OnLevelWasLoaded: " + level);

        AudioSource[] sources = FindObjectsOfType<AudioSource>();
        foreach (AudioSource source in sources) {
            // After each scene load, sources without a mixer group are routed into SFX so that its
            // volume applies to them; sources that already have a group are left alone.
            if (source.outputAudioMixerGroup == null) {
                source.outputAudioMixerGroup = SFX;
                Debug.Log("SetAudioMixerGroup SFX: " + source.gameObject.name);
            }
        }
        
    }
}
