/*
 * Forwards clothing colours as hex strings to every RgbMaskCtrl on this object and its children.
 */
using UnityEngine;

public class RgbCtrl : MonoBehaviour {
    RgbMaskCtrl[] RMCs;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    /// <summary>
    /// Children are looked up again on each call, so newly added ones are included; with the
    /// default lookup, inactive children are skipped.
    /// </summary>
    public void SetCiuchy(string hex1, string hex2)
    {
        RMCs = gameObject.GetComponentsInChildren<RgbMaskCtrl>();

        foreach(RgbMaskCtrl rmc in RMCs)
        {
            rmc.SetCiuch1(hex1);
            rmc.SetCiuch2(hex2);
        }
    }
    public void SetCiuch1(string hex)
    {
        RMCs = gameObject.GetComponentsInChildren<RgbMaskCtrl>();

        foreach (RgbMaskCtrl rmc in RMCs)
        {
            rmc.SetCiuch1(hex);
        }
    }
    public void SetCiuch2(string hex)
    {
        RMCs = gameObject.GetComponentsInChildren<RgbMaskCtrl>();

        foreach (RgbMaskCtrl rmc in RMCs)
        {
            rmc.SetCiuch2(hex);
        }
    }

}
