using UnityEngine;

/// <summary>
/// Scene singleton holding the two flags and two bases. The first instance to wake is kept across
/// scene loads; a later one, as a reloaded scene brings, removes itself with its flags and bases.
/// </summary>
public class CTFSystem : MonoBehaviour {
    public Transform flagRed;
    public Transform flagBlue;
    public Transform BaseRed;
    public Transform BaseBlue;

    private static CTFSystem instance;

	// Use this for initialization
	void Awake () {
        if (instance != null && instance != this) {
            Destroy(flagRed.gameObject);
            Destroy(flagBlue.gameObject);
            Destroy(BaseRed.gameObject);
            Destroy(BaseBlue.gameObject);
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);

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
