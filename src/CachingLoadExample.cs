using UnityEngine;
using System;
using System.Collections;

public class CachingLoadExample : MonoBehaviour 
{
    public string BundleURL;
    public string AssetName;
	public int version;
	
	void Start()
	{
		StartCoroutine (DownloadAndCache ());
	}
	
    /// <summary>
    /// Waits for the cache, loads the bundle from cache when the stored version matches or
    /// downloads it, then opens the level.
    /// </summary>
    IEnumerator DownloadAndCache ()
    {
        // Wait for the Caching system to be ready
        while (!Caching.ready)
            yield return null;

        // Load the AssetBundle file from Cache if it exists with the same version or download and store it in the cache
        using (WWW www = WWW.LoadFromCacheOrDownload (BundleURL, version)){
            yield return www;
            // Throwing ends the coroutine, so the level is opened only after a download without
            // error.
            if (www.error != null)
                throw new Exception("WWW download had an error:" + www.error);
            AssetBundle bundle = www.assetBundle;
			Application.LoadLevel ("Stadium");
        }
    }
}
