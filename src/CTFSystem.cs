using UnityEngine;

/// <summary>
/// Scene singleton holding the two flags and two bases. The last instance to wake replaces the
/// static reference.
/// </summary>
public class CTFSystem : MonoBehaviour {
    public Transform flagRed;
    public Transform flagBlue;
    public Transform BaseRed;
    public Transform BaseBlue;

    private static CTFSystem instance;

	// Use this for initialization
	void Awake () {
        instance = this;

        // Keeps the flag and base objects alive across scene loads so they can be reused between
        // matches.
        DontDestroyOnLoad(flagRed);
        DontDestroyOnLoad(flagBlue);
        DontDestroyOnLoad(BaseRed);
        DontDestroyOnLoad(BaseBlue);
	}

    public void reset()
    {
        // Parks everything at y=-100, below the playable area, rather than disabling it.
        flagRed.position = new Vector3(50, -100, 50);
        flagBlue.position = new Vector3(50, -100, 50);
        BaseRed.position = new Vector3(50, -100, 50);
        BaseBlue.position = new Vector3(50, -100, 50);
    }

	public static CTFSystem getInstance()
	{
        return instance;
	}
}
