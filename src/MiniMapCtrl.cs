/*
 * Keeps one minimap marker per world ID. A marker is created from MapPrefab the first time an ID
 * is reported, and it is moved and refreshed on every later report. Markers of type 7 show an
 * avatar image in place of their sprite, and clicking one opens the alliance window for the ID
 * stored in DestroyID. MapList is created in Start, so MapItemUpdate depends on Start having run.
 */
using UnityEngine;
using System.Collections.Generic;


public class MiniMapCtrl : MonoBehaviour {
    private static MiniMapCtrl instance;
    public Transform MapPrefab;
    [HideInInspector]
    public Dictionary<int, NJGMapItem> MapList;

	// Use this for initialization
	void Start () {
        MapList = new Dictionary<int, NJGMapItem>();
        instance = this;
	}
    public static MiniMapCtrl getInstance() {
        return instance;
    }

	// Update is called once per frame
	void Update () {
	
	}

    public void MapItemUpdate(int WID, Vector3 Pos, int type, int DestroyType =0, int DestroyID = 0, string Nazwa ="") {
        NJGMapItem mi = null;
        MapList.TryGetValue(WID, out mi);

        if (mi == null) {
            Transform t = Instantiate(MapPrefab, Vector3.zero, transform.rotation);

            // For DestroyType 1, the new marker loses its Destroy component; for any other type,
            // each update below calls that component's Stay.
            if (DestroyType == 1) {
                Destroy D = t.GetComponent<Destroy>();
                Object.Destroy(D);
            }
            
            mi = t.GetComponent<NJGMapItem>();
            t.parent = transform;
            mi.type = type;
            MapList[WID] = mi;
        }
        // These fields are overwritten on every call, so a later call with default arguments
        // blanks content and sets DestroyType and DestroyID to 0.
        mi.content = Nazwa;
        mi.DestroyType = DestroyType;
        mi.DestroyID = DestroyID;
        
        mi.isRevealed = true;
        Destroy DD = mi.GetComponent<Destroy>();
        if (DD != null) DD.Stay();

        mi.transform.position = Pos;


    }

    internal static void UpdateItem(UIMapIcon mi, bool isMiniMap)
    {
        NJGMapItem item = mi.item;
        bool showAvatar = false;
        if(item.type == 7) {
            showAvatar = true;
            string url = string.Empty;
            string emo = "m";
            // An avatar address is built from DestroyID only when DestroyType is 1; otherwise the
            // current image is kept and just sized to 40 by 40.
            if(item.DestroyType == 1) {
                url = "https://www.game.example/av/s/"+emo+item.DestroyID+".jpg";
            }
            if(url!=string.Empty) mi.ai.SetUrl(url); 
            mi.ai.Tex.width = 40;
            mi.ai.Tex.height = 40; 
        }
        // Sprite and avatar exclude each other: markers not of type 7 show the sprite and have the
        // avatar disabled.
        mi.sprite.enabled = !showAvatar;
        if(mi.ai!=null) {
            mi.ai.enabled = showAvatar;
            if(mi.ai.Tex!=null) mi.ai.Tex.enabled = showAvatar;
        }
    }

    internal static void OnClick(UIMapIcon uIMapIcon)
    {
        if (uIMapIcon.item.type == 7) {
            int SID = uIMapIcon.item.DestroyID;
            GUIWindowsCtrl.ShowSojusz(SID); 
        }
    }
}
