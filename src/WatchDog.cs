/*
 * Reports the object dead when LastCallCheck leaves lastCall more than ten comMove frames behind,
 * through removeCtrl if set, else Spawner.TimeToDie with the WID id. Fires once until re-enabled.
 */
using UnityEngine;

public class WatchDog : MonoBehaviour
{
    Spawner SPAWNER;

    int _WID;
    public int lastCall;
    woInfo WOI;
    int timeToDie = 10; //musi minac 10 knotnions calls, zeby uznac go za martwy
    bool callTimeToDie;

    void Awake(){
        SPAWNER = Spawner.getInstance();
        WOI = transform.GetComponent<woInfo>();
        lastCall = Frame;
    }

    void OnEnable() {
        lastCall = Frame;
        callTimeToDie = false;
    }

    static int Frame {
        get {
            return comMove.Frame;
        }
    }

    public int WID {set {_WID = value;}}

    public void Reset() {
        lastCall = Frame;
    }

    void OnDisable(){
    }

    public void LastCallCheck(int CallMove) {
        lastCall = CallMove;
    }

    public void Update() {
        if (callTimeToDie == true) {
            return;
        }

        // With Frame at 100, a lastCall of 89 triggers removal, while 90 keeps waiting.
        if (lastCall < Frame - timeToDie) {
            callTimeToDie = true;
            if (WOI.removeCtrl) {
                WOI.removeCtrl.Remove(0);
            } else {
                SPAWNER.TimeToDie(_WID);
            }
        }
    }
}
