/*
 * Loads a remote image into a UITexture and keeps each downloaded texture in a cache shared by all
 * instances, so each URL is fetched once per run. SetUrl and OnEnable only raise a flag. The next
 * Update starts the DownLoad coroutine, which either shows a cached texture at once or waits on a
 * WWW request and then shows and caches the result. isDownloaded stays false after a failure, so
 * enabling the object again retries the download.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AvatarImg : MonoBehaviour
{
    public string url = string.Empty;
    private bool isDownloaded = false;
    private bool tryDownload = false;
    public UITexture Tex=null;

    /// <summary>
    /// Static and keyed by the URL string; no code here ever removes an entry.
    /// </summary>
    private static Dictionary<string, Texture2D> _CACHE = new Dictionary<string, Texture2D>();

    void Awake()
    {
        // Prefers a texture assigned in the inspector, then one on this object, then one on a
        // child.
        if(Tex==null)
        {
            Tex = GetComponent<UITexture>();
        }
        if (Tex == null)
        {
            Tex = GetComponentInChildren<UITexture>();
        }
    }
    void Start()
    {
    }

    IEnumerator DownLoad()
    {
        if (_CACHE.ContainsKey(url))
        {
            Texture2D tex = null;
            if (_CACHE.TryGetValue(url, out tex))
            {
                Tex.mainTexture = tex;
                yield break;
            }
        }

        Debug.Log("AvatarImg Download " + url);

        bool failed = false;
        using (WWW www = new WWW(url))
        {
            while (!www.isDone)
            {
                yield return null;
            }

            // Any error text counts as failure, and the texture is then neither shown nor cached.
            if (!www.isDone || !string.IsNullOrEmpty(www.error))
                failed = true;

            try
            {

                if (failed)
                {
                    www.Dispose();
                    isDownloaded = false;
                    yield break;
                }

                if(Tex != null)
                    Tex.mainTexture = www.texture;
                // Another instance may have cached the same URL while this request was running,
                // and Add throws on a duplicate key.
                if (!_CACHE.ContainsKey(url))
                {
                    _CACHE.Add(url, www.texture);
                }
                
                isDownloaded = true;
            }
            catch (System.Exception ex)
            {
                Debug.Log("AvatarImg Exception: " + ex);
            }

        }
    }
    public void SetUrl(string s)
    {
        // Setting the URL already in use does nothing, so an image already shown is not fetched
        // again.
        if (url == s)
            return;
        // A download still running for the previous URL would show and cache its image under this one.
        StopCoroutine("DownLoad");
        url = s;
        isDownloaded = false;
        tryDownload = true;
    }

    void Update()
    {
        if (tryDownload)
        {
            tryDownload = false;
            // An empty URL clears the flag without starting a download.
            if (url == string.Empty)
                return;
            StartCoroutine("DownLoad");
        }
    }

    void OnEnable()
    {
        // Only an object that has not yet shown its image asks for a download when it becomes
        // active again.
        if (!isDownloaded)
            tryDownload = true;
    }
    
}
