/*
 * Starts the RemoveEffect1 animation in Start. After TimeToDie seconds (10), it asks the Spawner
 * once to remove the object by its WID.
 */
using UnityEngine;
using Mad;

public class RemoveEffect_OLD : MonoBehaviour
{

    private Spawner SPAWNER;
    private float _TimeToDie;
    private float TimeToDie = 10f;
    public woInfo _Info;
    private bool _isTimeToDie = false;

    void Awake()
    {
        SPAWNER = Spawner.getInstance();
        _Info = GetComponent<woInfo>();
        _isTimeToDie = false;
    }

    // Use this for initialization
    void Start()
    {
        _TimeToDie = TimeToDie;
        string animName = "RemoveEffect1";
        _Info.SA.animator.SetBool(animName, true);
    }

    // Update is called once per frame
    void Update()
    {

        // Once the single removal request is sent, this flag stops the countdown.
        if (_isTimeToDie) return;
        _TimeToDie -= Time.deltaTime;
        if (_TimeToDie < 0)
        {
            _isTimeToDie = true;
            Debug.Log("RemoveEffect Remove WO: " + _Info.WID);
            SPAWNER.TimeToDie(_Info.WID);
        }
    }


   
}
