/*
 * Downloads an image from a URL and shows it as the main texture of the child renderer, sharing
 * results across instances through a static cache keyed by URL. SetUrl clears Inited, so the next
 * Update calls GO. For an empty URL GO restores the original texture; otherwise it uses a cached
 * texture or starts the DownLoad coroutine. An entry expires an hour after its last use: each hit
 * calls Stay, and expired entries are purged before each download.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Spray : MonoBehaviour
{

    public static Dictionary<string,CachedTexture> CACHE;
    CachedTexture st;
    protected Renderer REND;
    string URL = "";
    bool Inited;
    Material sharedMaterial;
    // Use this for initialization
    void Awake()
    {   
    }
    void Start()
    {
        REND = GetComponentInChildren<Renderer>();
        // The first instance to start creates the cache; Clean replaces it with an empty one.
        if (CACHE == null)
        {
            CACHE = new Dictionary<string, CachedTexture>();
        }

        Renderer mr = transform.GetComponent<Renderer> ();
		if (mr == null) {
			mr = GetComponentInChildren<Renderer> ();
		}

        if (mr != null)
        { 
            // A copy of the original material keeps the texture that CleanIT restores when the URL
            // is empty.
            sharedMaterial = new Material(mr.sharedMaterial);
        }
    }

    void OnDestroy()
    {
        // The copy made in Start and the instance REND.material made are not freed with the object.
        if (sharedMaterial) Destroy(sharedMaterial);
        if (REND != null) Destroy(REND.material);
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.childCount > 1) {
            Debug.Log("Spray " + transform.parent.name + " have " + transform.childCount + " childs");
        }
        // Inited is set after GO, so GO runs once per SetUrl. It starts false, so an instance with
        // an empty URL restores its default texture on its first frame.
        if (!Inited) 
        {
            GO();
        }
        Inited = true;
    }

    public void SetUrl(string url)
    {
        // A download still running for the previous URL would show and cache its image under this one.
        StopCoroutine("DownLoad");
        URL = url;
        Inited = false;
    }

    public void GO() {   
        if (URL==string.Empty) {
            CleanIT();
            return;
        }
        if (CACHE.ContainsKey(URL)) {
            Debug.Log(">>>>>>>>>>>>> Spray use cache");
            UpdateRenderer();
        } else {
            Debug.Log(">>>>>>>>>>>>> Poszedl Download");
            // The coroutine is started by name so that SetUrl can stop it with StopCoroutine by
            // the same name.
            StartCoroutine("DownLoad");
        }
    }
    void CleanIT() {
        if (REND != null && sharedMaterial) 
        {
            REND.material.mainTexture = sharedMaterial.mainTexture;
        }
    }
    IEnumerator DownLoad() {
        CheckCache();
        WWW www = new WWW(URL);
        yield return www;
        // A failed download is not cached, so the next spray with this URL tries again.
        if (!string.IsNullOrEmpty(www.error)) {
            www.Dispose();
            yield break;
        }
        // LoadImageIntoTexture replaces the texture's size and contents with the downloaded image.
        Texture2D t = new Texture2D(300,100);
        www.LoadImageIntoTexture(t);
		CachedTexture st = new CachedTexture(t);
		// Another instance may have cached the same URL while this download ran, so an existing
		// entry is overwritten.
		if (!CACHE.ContainsKey(URL)) {
			CACHE.Add(URL, st);
		} else {
			CACHE[URL]=st;
		}
        www.Dispose();
        UpdateRenderer();

    }
    protected void UpdateRenderer() {
        CACHE.TryGetValue(URL, out st);
        if (st != null) st.Stay();
        if (REND!=null && st!=null && st.tex!=null) {
            // Assigning through REND.material gives this renderer its own material instance, which
            // OnDestroy frees.
            REND.material.mainTexture = st.tex;
        }
    }
    protected void CheckCache() {
        Dictionary<string, bool> expired = new Dictionary<string, bool>();
        foreach (KeyValuePair<string, CachedTexture> entry in CACHE) {
            // Expired keys are gathered first and removed afterwards, because a Dictionary cannot
            // be changed while it is being enumerated.
            if (entry.Value.time<=cTime.Now) {
                expired.Add(entry.Key, true);
            }
        }
        foreach (KeyValuePair<string, bool> expiredEntry in expired) {
            CACHE.Remove(expiredEntry.Key);
        }
    }

    public static void Clean() {
        CACHE = new Dictionary<string, CachedTexture>();
    }


    public class CachedTexture{
        public Texture2D tex;
        public System.DateTime time;
        public CachedTexture(Texture2D t) {
            tex = t;
            Stay();
        }
        public void Stay() {
            // Expiry falls one hour after creation or after the most recent Stay.
            time = cTime.Now.AddHours(1);
        }
    }
}
