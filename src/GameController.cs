/*
 * Sets up start-up state: it caches the connection objects, initialises HOTween with its overwrite
 * manager and caps the frame rate at 60. After each scene load, it removes the shop-player layers
 * from the culling mask of every directional light.
 */
using UnityEngine;

using Holoville.HOTween;
using UnityConstants;
public class GameController : MonoBehaviour {
    private UltraConnection UC;
    private NetworkConnection NC;
    private void Start()
    {
        UC = UltraConnection.getInstance();
        NC = UC.NC;

        HOTween.Init(true, true, true);
        HOTween.EnableOverwriteManager(true);
        Application.targetFrameRate = 60;
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.T))
        {
        }
    }

    void OnLevelWasLoaded(int level)
    {
        Debug.Log("GameCtrl OnLevelWasLoaded: " + level);
        var lights = FindObjectsOfType<Light>();
        foreach(var x in lights)
        {
            if(x.type==LightType.Directional)
            {
                Debug.Log("light: " + x.name);
                // The ~ inverts the mask, so these lights affect every layer except those in
                // ShopPlayerMask.
                x.cullingMask = ~Layers.ShopPlayerMask;
            }
            
        }
    }
}
