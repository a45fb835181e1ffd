using UnityEngine;

/// <summary>
/// Scene singleton giving access to the info box prefab; the last instance to wake replaces any
/// earlier one.
/// </summary>
public class InfoBoxController : MonoBehaviour
{

    static InfoBoxController instance;
    public GameObject InfoBoxPrefab;

    public static InfoBoxController getInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }



    // Use this for initialization
    void Start()
    {

    }


    // Update is called once per frame
    void Update()
    {

    }
}
