/*
 * Shows or hides an optional phone object; enabling or disabling the component hides it, so the
 * phone appears only after ShowPhone.
 */
using UnityEngine;

public class GrandmaCtrl : MonoBehaviour {
    public GameObject Phone;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ShowPhone()
    {
        if(Phone)
        {
            Phone.SetActive(true);
        }
    }
    public void HidePhone()
    {
        if (Phone)
        {
            Phone.SetActive(false);
        }
    }

    /// <summary>
    /// Hiding on enable clears a phone left showing from an earlier activation.
    /// </summary>
    void OnEnable()
    {
        if (Phone)
        {
            Phone.SetActive(false);
        }
    }
    void OnDisable()
    {
        if (Phone)
        {
            Phone.SetActive(false);
        }
    }
}
