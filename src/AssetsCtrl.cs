/*
 * Downloads asset bundles, keeps them loaded, and spawns and recycles objects built from them.
 * Init only stores the path and raises a flag; the next Update starts INIT, which unloads earlier
 * bundles, runs LoadManifests to read list.txt and fetch each manifest, then runs genBundles to
 * download bundles the cache lacks and load all of them into ASSETS, raising onComplete unless a
 * stage reports failure. Spawn tries a returned instance in _POOL, then copies a hidden template
 * from _PREFABS, building that template from a bundle asset on first use; Return puts objects
 * back. State is static, shared through the Instance set in Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using System.IO;

public class AssetsCtrl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; LoadSceneAsync starts its coroutine on it, so an AssetsCtrl must already be
    /// awake in the scene.
    /// </summary>
    protected static AssetsCtrl Instance;

    /// <summary>
    /// Root of every download, with forward slashes. Platform and the list or manifest names are
    /// appended directly, so it needs a trailing separator: "C:/Data/" gives
    /// "C:/Data/Win/list.txt".
    /// </summary>
    static string _AssetBundlePath = string.Empty;
    static string _ManifestFile = string.Empty;

    static bool isServer = false;
    static bool _PrepareAll = false;
    /// <summary>
    /// Raised by Init and cleared by the next Update, which starts INIT; this lets the static Init
    /// begin a coroutine that needs an instance.
    /// </summary>
    static bool tryInit = false;

    #region CALLS

    /// <summary>
    /// Maps a lowercased bundle name to its loaded bundle; for the in_hands and world bundles, each
    /// asset's lowercased file name is also a key. get and getAll look up here.
    /// </summary>
    static Dictionary<string, AssetBundle> ASSETS = new Dictionary<string, AssetBundle>();

    /// <summary>
    /// Templates are hidden, inactive copies, one per key. The minimum of 1 stops TryGet from
    /// taking the last one, so TryPeek can always copy it.
    /// </summary>
    static Pool _PREFABS = new Pool(1);
    /// <summary>
    /// Returned instances waiting for reuse; with no minimum, every queued one can be handed out.
    /// </summary>
    static Pool _POOL = new Pool(0);

    public static string Mapa = string.Empty;
    /// <summary>
    /// Keyed by source object name; filled when the first template for that name is made and never
    /// overwritten.
    /// </summary>
    public static Dictionary<string, PosRot> StartingPosition = new Dictionary<string, PosRot>();

    /// <summary>
    /// Every callback here is optional and is skipped when null.
    /// </summary>
    public static System.Action onComplete;
    public static System.Action onSceneLoadInit;
    public static System.Action<string, float> onSceneLoadProgress;
    public static System.Action onSceneLoadComplete;
    /// <summary>
    /// Arguments are the bundle name, its running number across all manifests, the total queued for
    /// download, and that bundle's download fraction.
    /// </summary>
    public static System.Action<string, int, int, float> onProgressDownload;
    /// <summary>
    /// Same shape, counted over every bundle being loaded; the fraction is overall, e.g. bundle 3
    /// of 8 gives 0.375.
    /// </summary>
    public static System.Action<string, int, int, float> onProgressLoad;
    /// <summary>
    /// Manifest name, how many manifests are done, and how many names list.txt held.
    /// </summary>
    public static System.Action<string, int, int> onProgressDownloadManifest;
    public static System.Action<string> onError;
    public static System.Action<object> onLog;
    public static System.Action<object> onLogError;
    #endregion

    #region C# Events

    // Prefab GameObjects
    public List<Transform> Prefabs;
    static Dictionary<Type, Transform> PrefabsByType;

    void Awake()
    {
        Instance = this;
    }

    #endregion
    #region Launch, Manifests

    /// <summary>
    /// Only records settings; the download starts on the next Update. Calling it again reruns the
    /// whole process from scratch.
    /// </summary>
    public static void Init(string AssetBundlesPath)
    {
        isServer = false;
        setAssetBundlePath(AssetBundlesPath);

        _PrepareAll = true;
        tryInit = true; // Hack
    }

    public void Update()
    {
        if (tryInit)
        {
            tryInit = false;
            this.StartCoroutine(this.INIT());
        }
    }

    protected IEnumerator INIT()
    {
        // Unload(false) releases the bundles but keeps objects already loaded from them alive, so
        // existing templates and spawns stay intact. A bundle kept under several keys is unloaded
        // once.
        foreach(var p in new HashSet<AssetBundle>(ASSETS.Values))
            p.Unload(false);

        // A fresh dictionary and cleared flags let a repeated Init start from nothing, so a
        // failure from an earlier run does not stop this one.
        ASSETS = new Dictionary<string, AssetBundle>();
        MANIFESTS.Clear();
        ManifestsLoaded = false;
        BundlesFailed = false;

        // The cache must be ready before genBundles queries or fills it.
        while (Caching.ready == false)
            yield return null;

        yield return StartCoroutine(LoadManifests());

        if (ManifestsLoaded == false)
        {
            yield break;
        }

        yield return StartCoroutine(genBundles());

        // A pack that fails to download does not raise onComplete either.
        if (BundlesFailed)
        {
            yield break;
        }

#pragma warning disable 0618
        if (onComplete != null)
            onComplete();
#pragma warning restore

        yield return null;
    }

    static void setAssetBundlePath(string abp)
    {
        _AssetBundlePath = abp;
        // Turns Windows separators into URL separators, e.g. "C:\Data\" becomes "C:/Data/".
        _AssetBundlePath = _AssetBundlePath.Replace("\\", "/");
    }

    /// <summary>
    /// Reads list.txt, one manifest name per line or tab-separated entry, then downloads each
    /// manifest bundle in order. ManifestsLoaded is set only at the end, so any early exit makes
    /// INIT stop.
    /// </summary>
    protected static IEnumerator LoadManifests()
    {
        char[] delimiterChars = { '\n', '\t' };

        string ListPath = _AssetBundlePath + Platform + "/list.txt";
        Debug.Log(ListPath);

        int maxRetries = 5;
        float retryDelay = 2f;
        string fileContents = string.Empty;

        int attempts = 0;
        // Loops until the body is non-empty or five attempts have been made. A successful but
        // empty response also counts as an attempt and is retried at once, with no delay. After
        // five such responses the method falls through with no names, so no manifests load and the
        // run still reaches onComplete.
        while (attempts < maxRetries && fileContents == string.Empty)
        {
            using (UnityWebRequest www = UnityWebRequest.Get(ListPath))
            {
                www.timeout = 60;
                yield return www.SendWebRequest();

                if (www.isNetworkError || www.isHttpError)
                {
                    // A failed attempt waits retryDelay (2 s) before the next one; the fifth
                    // failure reports a final error and stops.
                    attempts++;
                    if (attempts < maxRetries)
                    {
#pragma warning disable 0618
                        if(onError != null) onError("ERROR: Download list ("+attempts+")\n" + www.error);
#pragma warning restore
                        
                        yield return new WaitForSeconds(retryDelay);
                    }
                    else
                    {
#pragma warning disable 0618
                        if (onError != null) onError("ERROR: Download list, try later. \n" + www.error);
#pragma warning restore
                        yield break;
                    }
                }
                else
                {
                    attempts++;
                    fileContents = www.downloadHandler.text;
                }
            }
        }

        string[] lines = fileContents.Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries);
        Log("lines.Length: "+lines.Length);

        List<string> Names = new List<string>();
        foreach (string Line in lines)
        {
            // Trim strips stray spaces and the carriage return left by Windows line endings.
            string CleanLine = Line.Trim();
            if (CleanLine == string.Empty)
                continue;

            Names.Add(CleanLine);
        }

        int All = Names.Count;
        int Curent = 0;


        foreach (string name in Names)
        {
            // Each manifest sits in a folder named after it: name "core" on Windows gives the path
            // plus "Win/core/core".
            string url = _AssetBundlePath + Platform + "/" + name + "/" + name;
            Log("ManifestFile:" + url);

            // This overload takes only a CRC, so nothing is cached and a value of 0 skips the
            // check; the manifest is fetched fresh every time.
            UnityWebRequest uwr = UnityWebRequest.GetAssetBundle(url, 0); // PRAWIE ZAWSZE MANIFEST JEST POZA HashedName !!!
            uwr.SendWebRequest();

            while (uwr.isDone == false)
                yield return null;

            ///////////////////////
            AssetBundle assetBundle = DownloadHandlerAssetBundle.GetContent(uwr);
            // A failed download yields no bundle, and one bad manifest ends the whole run.
            if (assetBundle == null)
            {
#pragma warning disable 0618
                if (onError != null) onError("ERROR: Download manifest " + name + "\n" + uwr.error);
#pragma warning restore
                yield break;
            }
            AssetBundleManifest abm = assetBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
            // Unload(false) keeps abm; releasing the bundle lets a later Init load it again.
            assetBundle.Unload(false);
            ///////////////////////

            Curent++;

            Manifest bundle = new Manifest();
            bundle.Asset = abm;
            bundle.Name = name;
            // Base URL ending in a slash; the manifest's bundle names are appended to it.
            bundle.Url = _AssetBundlePath + Platform + "/" + name + "/";
            bundle.Bundles = abm.GetAllAssetBundles();
            MANIFESTS.Add(bundle);
            Log("Manifest Name: " + bundle.Name);
            if (onProgressDownloadManifest != null) onProgressDownloadManifest(bundle.Name, Curent, All);

            yield return null;

        }// for

        ManifestsLoaded = true;
        Log("Manifests Downloaded");
        yield return null;
    }

#endregion

#region Bundles

    /// <summary>
    /// Makes three passes over MANIFESTS: find what the cache lacks, download those bundles into
    /// the cache, then load every bundle, cached or fresh, into ASSETS.
    /// </summary>
    protected IEnumerator genBundles()
    {
        yield return null;

        if (MANIFESTS.Count == 0)
            yield break;

        int Curent = 0;
        int All = 0;

        #region Lista assetow ktore trzeba pobrac

        foreach (Manifest M in MANIFESTS)
        {
            M.toDownload = new List<string>();
            foreach (string Bundle in M.Bundles)
            {
                // Without a manifest asset the bundle is queued by the check below whatever this
                // random value holds; with one, it is replaced by the manifest's hash.
                Hash128 HashToAsk = new Hash128((uint)UnityEngine.Random.Range(0, int.MaxValue), (uint)UnityEngine.Random.Range(0, int.MaxValue), (uint)UnityEngine.Random.Range(0, int.MaxValue), (uint)UnityEngine.Random.Range(0, int.MaxValue));
                if (M.Asset != null)
                    HashToAsk = M.Asset.GetAssetBundleHash(Bundle);

                List<Hash128> hashes = new List<Hash128>();
                // Lists the cached versions stored under the bundle name; the bundle is skipped
                // only when one of them equals the manifest's hash.
                Caching.GetCachedVersions(Bundle, hashes);

                if (M.Asset == null || !hashes.Contains(HashToAsk))
                    M.toDownload.Add(Bundle);
            }
        }
        #endregion

        // All is the total queued across manifests, e.g. 3 plus 2 gives 5, and the fourth download
        // then reports Curent 4.
        foreach (Manifest M in MANIFESTS)
            All += M.toDownload.Count;

        // DOWNLOAD MISSING ASSETBUNDLES

        foreach (Manifest M in MANIFESTS)
            foreach (string assetBundleName in M.toDownload)
            {
                Curent++;

                string aBN = assetBundleName.ToLower();

                Hash128 Hash = new Hash128((uint)UnityEngine.Random.Range(0, int.MaxValue), (uint)UnityEngine.Random.Range(0, int.MaxValue), (uint)UnityEngine.Random.Range(0, int.MaxValue), (uint)UnityEngine.Random.Range(0, int.MaxValue));
                if (M.Asset != null)
                    Hash = M.Asset.GetAssetBundleHash(aBN);

                // Passing the hash with the URL stores the download in the cache under that
                // version, so the load pass can read it from there.
                string url = M.Url + aBN;
                Log("Download: " + url);

                bool AllOK = false;
                int tryTime = 5;
                // The idle timer is shared by all attempts for this bundle and restarts on each
                // frame where downloadedBytes has grown. Ten seconds without that aborts the
                // whole run, not just this attempt.
                float lastDataTime = Time.time;
                float idleTimeout = 10f;
                // Post-decrement runs the body while tryTime goes from 5 down to 0, which makes
                // six attempts.
                while (tryTime-- >= 0)
                {
                    ///////////////////////
                    UnityWebRequest request = UnityWebRequest.GetAssetBundle(url, Hash, 0);
                    request.SendWebRequest();
                    ulong lastBytes = 0;

                    while(!request.isDone)
                    {
#pragma warning disable 0618
                        if (onProgressDownload != null) onProgressDownload(aBN, Curent, All, request.downloadProgress);
#pragma warning restore
                        if(Time.time - lastDataTime > idleTimeout)
                        {
                            Debug.LogError("ERROR: Timeout " + idleTimeout + "s.");
#pragma warning disable 0618
                            if(onError != null) onError("ERROR: Timeout " + aBN + " "+idleTimeout +"s. Restart game.");
#pragma warning restore
                            request.Abort();
                            BundlesFailed = true;
                            yield break;
                        }
                        if(request.downloadedBytes > lastBytes)
                        {
                            lastBytes = request.downloadedBytes;
                            lastDataTime = Time.time;
                        }
                        yield return null;
                    }
#pragma warning disable 0618
                    if (onProgressDownload != null) onProgressDownload(aBN, Curent, All, 1);
#pragma warning restore

                    // Before retrying, the cached version recorded for this url and hash is
                    // cleared.
                    if (request.isNetworkError || request.isHttpError)
                    {
                        Debug.LogError("request.isNetworkError: "+request.isNetworkError+", request.isHttpError: "+request.isHttpError+", request.error: "+request.error);
#pragma warning disable 0618
                        if (onError != null) onError("ERROR Download: " + aBN);
#pragma warning restore
                        Caching.ClearCachedVersion(url, Hash);
                    }
                    else
                    {
                        AllOK = true;
                        break;
                    }

                    ///////////////////////
                }
                // After six failures no further bundle is downloaded or loaded, and INIT does not
                // raise onComplete.
                if (!AllOK)
                {
#pragma warning disable 0618
                    if (onError != null) onError("ERROR Download: " + aBN);
#pragma warning restore
                    BundlesFailed = true;
                    yield break;
                }
            } //for

        // LOAD

        Curent = 0;
        All = 0;
        foreach (Manifest M in MANIFESTS)
            All += M.Bundles.Length;

        // Every bundle is requested again with its hash, including those just downloaded, and
        // served from the cache when present.
        foreach (Manifest M in MANIFESTS)
            foreach (string assetBundleName in M.Bundles)
            {
                Curent++;

                string aBN = assetBundleName.ToLower();
                Log("assetBundleName: " + aBN);

                Hash128 Hash = new Hash128((uint)UnityEngine.Random.Range(0, int.MaxValue), (uint)UnityEngine.Random.Range(0, int.MaxValue), (uint)UnityEngine.Random.Range(0, int.MaxValue), (uint)UnityEngine.Random.Range(0, int.MaxValue));
                if (M.Asset != null)
                    Hash = M.Asset.GetAssetBundleHash(aBN);

                string url = M.Url + aBN;
                Log(url);

                UnityWebRequest request = UnityWebRequest.GetAssetBundle(url, Hash, 0);
                yield return request.SendWebRequest();

                AssetBundle bundle = DownloadHandlerAssetBundle.GetContent(request);

                // Besides its own name, a bundle named in_hands or world is registered under each
                // asset's file name: "assets/world/tree.prefab" gives the key "tree". This lets
                // Spawn(string) find an asset by its name alone.
                switch (aBN)
                {
                    case "in_hands":
                    case "world":
                        string[] assetPaths = bundle.GetAllAssetNames();
                        foreach(string assetPath in assetPaths)
                        {
                            string key = Path.GetFileNameWithoutExtension(assetPath).ToLower();
                            // Dictionary.Add throws on a repeated key, so two such assets with the
                            // same file name end the coroutine before onComplete.
                            ASSETS.Add(key, bundle);
                            Log("ADD: " + assetPath + " to " + key);
                        }
                        break;
                }

                ASSETS.Add(aBN, bundle);

#pragma warning disable 0618
                if (onProgressLoad != null)
                    onProgressLoad(aBN, Curent, All, (float)Curent / (float)All);
#pragma warning restore

            }//for


        yield return null;
    }

#endregion

#region Scene Load

/// <summary>
/// Records the scene in Mapa before loading. In Single mode the current scene is replaced, while
/// templates kept with DontDestroyOnLoad survive.
/// </summary>
public static void LoadSceneAsync(string scene, LoadSceneMode loadSceneMode = LoadSceneMode.Single)
    {
        Mapa = scene;
        Instance.StartCoroutine(Instance.proc_LoadSceneAsync(scene, loadSceneMode));
    }

    IEnumerator proc_LoadSceneAsync(string scene, LoadSceneMode loadSceneMode)
    {
#pragma warning disable 0618
        if (onSceneLoadInit != null) onSceneLoadInit();
        if (onSceneLoadProgress != null) onSceneLoadProgress(scene, 0);
#pragma warning restore

        Log(" SceneManager.LoadSceneAsync(scene)");
        AsyncOperation asyncLoad;
        // If the call throws, the exception is logged and the coroutine ends without
        // onSceneLoadComplete.
        try
        {
            asyncLoad = SceneManager.LoadSceneAsync(scene, loadSceneMode);
        }
        catch(Exception e)
        {
            Log(e);
            yield break;
        }
		asyncLoad.allowSceneActivation = true;
        // Progress is reported once per frame until the load finishes, then a final 1 is sent,
        // followed by completion.
        while (asyncLoad.isDone == false)
        {
            float progress = asyncLoad.progress;
            Log("Progress: "+progress);
#pragma warning disable 0618
            if (onSceneLoadProgress != null) onSceneLoadProgress(scene, progress);
#pragma warning restore
            yield return null;
        }

#pragma warning disable 0618
        if (onSceneLoadProgress != null) onSceneLoadProgress(scene, 1);
        if (onSceneLoadComplete != null) onSceneLoadComplete();
#pragma warning restore
    }

#endregion

#region Pool Atributes

    /// <summary>
    /// Registers an object under the bundle key "Dynamic", so its pool key becomes "Dynamic_" plus
    /// the object's name.
    /// </summary>
    public static void Add(GameObject go, bool MustInstiantate = true){
        Asset A = new Asset("Dynamic", go.name);
        Add(go, A, MustInstiantate);
    }

    //Dodajemy przedmiot wrzucamy do cache _PREFABS i do Poola
    //MustInstiantate = true - musi sie najpierw zainstjantowac, domyslnie true
    public static void Add(GameObject go, Asset A, bool MustInstiantate = true){
        // Only the first Add for a key builds a template; later calls return at once and leave the
        // existing template.
        if (MustInstiantate){
            if (_PREFABS.Count(A) == 0){
                if (!StartingPosition.ContainsKey(go.name)) {
                    StartingPosition.Add(go.name, new PosRot(go));
                }
                // The copy is placed far away, renamed to drop the "(Clone)" suffix and kept
                // across scene loads, so the template outlives the scene it came from.
                GameObject newGo = GameObject.Instantiate(go, new Vector3(-1000f, -1000f, -1000f), Quaternion.identity);
                newGo.name = go.name;
                DontDestroyOnLoad(newGo);
                go = newGo;
            }else
                return;
        }

        // With MustInstiantate false, the given object itself becomes a template and can be queued
        // beside an existing one.
        Asset asset = go.GetComponent<Asset>();
        if (asset == null)
            asset = go.AddComponent<Asset>();
        asset.set(A);

        go.SetActive(false);
        _PREFABS.Add(go, asset);
    }

    //Spawn dla dynmicznych obiektow
    public static bool Spawn(GameObject go, out GameObject GO){
        // Returns true only when GO comes from _POOL. On the first call for "Spark" the template
        // is built and a fresh copy is returned with false; after that copy is passed to Return,
        // the next call gets it back with true.
        Asset A = new Asset("Dynamic", go.name);
        Add(go, A, true);
        return Spawn(A, out GO);
    }

    //to czym mozna zastapic Spawn dla dynamicznych obiektow, odpalaj tylko raz na pierwesze odpalenie
    public static bool Spawn(Asset A, out GameObject GO){
        GO = _POOL.TryGet(A);
        if (GO != null)
            return true;

        // When more than one template is queued for the key, this step hands out a template
        // itself, because _PREFABS holds back only one; the result is still false.
        GO = _PREFABS.TryGet(A);
        if (GO != null)
            return false;

        GameObject PREFAB = _PREFABS.TryPeek(A);

        // With no template yet, the asset is loaded from ASSETS and made into one before copying.
        if(PREFAB == null) {
            PREFAB = get(A);
            Add(PREFAB, A);
            PREFAB = _PREFABS.TryPeek(A);
            if (PREFAB == null){
                Debug.Log("MEGA BLAD W AssetCtrl");
            }
        }

        // Copies of an inactive template start inactive and far away; callers must place and
        // activate them, as SpawnParticle does.
        GO = Instantiate(PREFAB, new Vector3(-1000f, -1000f, -1000f), Quaternion.identity);
        GO.name = PREFAB.name;
        return false;
    }

    public static GameObject Spawn(string assetName){
        // Uses the lowercased name as the bundle key, which matches the per-asset keys made for
        // in_hands and world: "Tree" looks in ASSETS["tree"].
        return Spawn(new Asset(assetName.ToLower(), assetName));
    }

    public static GameObject Spawn(string assetBundleName, string assetName){
        return Spawn(new Asset(assetBundleName, assetName));
    }

    /// <summary>
    /// Tries a pooled instance first, then a copy of the template, building the template from the
    /// bundle on first use; returns null when the bundle or asset is missing.
    /// </summary>
    public static GameObject Spawn(Asset A){
        GameObject go = _POOL.TryGet(A);
        if (go != null)
            return go;

        GameObject PREFAB = _PREFABS.TryPeek(A);
        if(PREFAB == null) {
            PREFAB = get(A);
            if (!PREFAB)
            {
                Debug.Log(">>>>>>>>>>>  BRAK: "+A.Bundle+", "+A.Name);
                return null;
            }
            Add(PREFAB, A);
			                PREFAB = _PREFABS.TryPeek(A);
            if (PREFAB == null)
            {
                LogError("MEGA BLAD W AssetCtrl");
			}
        }
        go = Instantiate(PREFAB, new Vector3(-1000f, -1000f, -1000f), Quaternion.identity);
        go.name = PREFAB.name;
        return go;
    }



    /// <summary>
    /// Places and activates the spawned object, then plays its particle system if the object or a
    /// child has one.
    /// </summary>
    public static GameObject SpawnParticle(Transform t, Vector3 Pos, Quaternion Rot){

        GameObject spawned;
        bool fromPool = Spawn(t.gameObject, out spawned);
        if (spawned == null)
            return null;

        spawned.transform.position = Pos;
        spawned.transform.rotation = Rot;
        spawned.SetActive(true);

        ParticleSystem ps = spawned.GetComponent<ParticleSystem>();
        if (ps == null)
            ps = spawned.GetComponentInChildren<ParticleSystem>();
        if (ps != null){
            ParticleCtrl pc = null;
            // A fresh copy gets a ParticleCtrl wired to Return, so it goes back into _POOL when
            // playback ends; a pooled copy already has one, and init rearms it.
            if (fromPool == false){
                pc = spawned.AddComponent<ParticleCtrl>();
                pc.onEnd += Return;
            }
            if (pc == null) pc = spawned.GetComponent<ParticleCtrl>();
            if (pc != null) pc.init();
            ps.Play();
        }

        return spawned;
    }

    // Zwraca do kolejki na swoj typ
    public static void Return(GameObject go){
        // Objects without an Asset have no pool key and are destroyed. Others are detached from
        // their parent, so destroying that parent does not take them along, and are queued by
        // PoolName.
        go.SetActive(false);
        Asset asset = go.GetComponent<Asset>();
        if (asset == null){
            Destroy(go);
            return;
        }
        go.transform.parent = null;

        _POOL.Add(go, asset);
    }

    /// <summary>
    /// Queued objects are dropped from the queues but not destroyed; the next Spawn for a key
    /// builds a new template.
    /// </summary>
    public static void Clear(){
        _PREFABS.Clear();
        _POOL.Clear();
    }

    /// <summary>
    /// Queues of Asset components keyed by PoolName; a queue is created on first use by any method,
    /// even Count or TryPeek.
    /// </summary>
    class Pool{
        int _MinMustStay;

        Dictionary<string, ConcurrentQueue<Asset>> _DATA = new Dictionary<string, ConcurrentQueue<Asset>>();

        public Pool(int minMustStay){
            _MinMustStay = minMustStay;
        }

        ConcurrentQueue<Asset> getPool(Asset A){
            ConcurrentQueue<Asset> cq;
            if (!_DATA.ContainsKey(A.PoolName)){
                cq = new ConcurrentQueue<Asset>();
                _DATA.Add(A.PoolName, cq);
            }else{
                cq = _DATA[A.PoolName];
            }
            return cq;
        }

        // Dodaj do Poola
        public void Add(GameObject go, Asset A){
            ConcurrentQueue<Asset> cq = getPool(A);
            go.SetActive(false);
            Asset asset = go.GetComponent<Asset>();
            if (asset == null)
                asset = go.AddComponent<Asset>();
            asset.set(A);
            cq.Enqueue(asset);
        }

        // Bierze go z puli
        public GameObject TryGet(Asset A){
            GameObject ret = null;
            ConcurrentQueue<Asset> cq = getPool(A);
            Asset asset = null;
            // Keeps at least _MinMustStay entries and drops destroyed objects it meets. With a
            // minimum of 1, three entries give the first one, and a single entry gives null.
            while (cq.Count > _MinMustStay && cq.TryDequeue(out asset)){
                if (asset != null && asset.gameObject != null)
                    return asset.gameObject;
            }
            return ret;
        }

        public int Count(Asset A){
            ConcurrentQueue<Asset> cq = getPool(A);
            return cq.Count;
        }

        // Tylko go daje
        public GameObject TryPeek(Asset A){
            GameObject ret = null;
            ConcurrentQueue<Asset> cq = getPool(A);
            Asset asset;
            // Only the head is examined; if its object was destroyed the result is null, even when
            // later entries are still alive.
            if (cq.TryPeek(out asset)){
                if (asset == null)
                    return null;
                if (asset.gameObject == null)
                    return null;

                return asset.gameObject;
            }
            return ret;
        }

        public void Clear(){
            _DATA = new Dictionary<string, ConcurrentQueue<Asset>>();
        }
    }

#endregion

    #region Load Object

    // Dynamic GET
    public static GameObject get(string assetBundleName, string assetName)
    { return get<GameObject>(assetBundleName, assetName); }
    public static GameObject get(Asset asset)
    { return get<GameObject>(asset.Bundle, asset.Name); }

    /// <summary>
    /// Returns null when the key is not in ASSETS or the bundle lacks the asset; an exception is
    /// logged and also gives null.
    /// </summary>
    public static T get<T>(string assetBundleName, string assetName) where T : UnityEngine.Object
    {
        try
        {
            if (!ASSETS.ContainsKey(assetBundleName))
                return null;

            AssetBundle ab = ASSETS[assetBundleName];

            if (!ab.Contains(assetName))
                return null;

            T ob = ab.LoadAsset<T>(assetName);
            return ob;

        }
        catch (Exception exc)
        {
            LogError("assetBundleName: " + assetBundleName + ", assetName: " + assetName + ", EXCEPTION: " + exc);
        }


        return null;
    }


    /// <summary>
    /// Loads every asset of type T from one bundle, or logs an error and returns null when the name
    /// is unknown.
    /// </summary>
    public static List<T> getAll<T>(string AssetBundleName)
    {
        object[] ob = null;

        if (!ASSETS.ContainsKey(AssetBundleName))
        {
            Debug.LogError("BRAK ASSET BUNDLA: " + AssetBundleName);
            return null;
        }


        ob = ASSETS[AssetBundleName].LoadAllAssets(typeof(T));

        List<T> L = new List<T>();


        foreach (object O in ob)
            L.Add((T)O);

        return L;
    }

#endregion

#region LOG

    /// <summary>
    /// Prefixes the message with a bold orange "[AssetsCtrl]:" rich-text tag, since the declaring
    /// type is always AssetsCtrl. Nothing happens without an onLog handler.
    /// </summary>
    public static void Log(object o)
    {
        string ClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
#pragma warning disable 0618
        if (onLog != null) onLog(string.Format("<color={1}><b>[{0}]:</b></color> " + o, ClassName, "orange"));
#pragma warning restore
    }
    /// <summary>
    /// Same as Log but in red, with "ERROR" in the tag, sent to onLogError.
    /// </summary>
    public static void LogError(object o)
    {
        string ClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;

#pragma warning disable 0618
        if (onLogError != null) onLogError(string.Format("<color={1}><b>[{0} ERROR]:</b></color> " + o, ClassName, "red"));
#pragma warning restore
    }

#endregion

#region OTHER

    static List<Manifest> MANIFESTS = new List<Manifest>();

    /// <summary>
    /// One list.txt entry: its manifest asset, its folder URL, every bundle it names, and the ones
    /// genBundles finds missing from the cache.
    /// </summary>
    class Manifest
    {
        public string Name;
        public AssetBundleManifest Asset;
        public string Url;
        public string[] Bundles;
        public List<string> toDownload = new List<string>();
    }

    /// <summary>
    /// Set by LoadManifests and genBundles and read by INIT to decide whether to go on; both are
    /// reset at the start of each INIT.
    /// </summary>
    static bool ManifestsLoaded = false;
    static bool BundlesFailed = false;

    static string _Platform = null;
    /// <summary>
    /// Folder name under the bundle path: "Mac" in the macOS editor or player, "Win" on every other
    /// platform. It is worked out once and then cached.
    /// </summary>
    public static string Platform
    {
        get
        {
            if (_Platform != null) return _Platform;

            _Platform = "Win";

            if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer)
                _Platform = "Mac";
            
            return _Platform;
        }
    }

#endregion
}
