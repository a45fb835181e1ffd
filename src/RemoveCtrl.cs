/*
 * Removes this world object through the Spawner, either at once or after a removal animation.
 * removeInProgress lets RemoveNow and Remove act only once per enable, and OnEnable clears the
 * flag.
 */
using UnityEngine;
using Mad;

public class RemoveCtrl : MonoBehaviour
{

    private Spawner SPAWNER;
    private bool removeInProgress = false;
    public woInfo _Info;

    void Awake()
    {
        SPAWNER = Spawner.getInstance();
        _Info = GetComponent<woInfo>();
        
    }

    void OnEnable()
    {
        removeInProgress = false;
    }
    void OnDisable()
    {

    }
    // Update is called once per frame
    public void Update()
    {

    }

    public void RemoveNow()
    {
        if (removeInProgress) return;
        removeInProgress = true;
        SPAWNER.TimeToDie(_Info.WID);
    }
    public void Remove(int reason)
    {
        if (removeInProgress) return;
        // Reason 0 removes at once. Reason 1 sets the animator bool RemoveEffect1 and waits for
        // the avatar's RemoveEffect onEnd event. Any other reason does nothing.
        if(reason == 0)
        {
            RemoveNow();
        }
        else if (reason == 1)
        {
            Debug.Log("Remove SHOW MATRIX :)");
            removeInProgress = true;
            string animName = "RemoveEffect" + reason;
            _Info.SA.animator.SetBool(animName, true);
            RemoveEffect re = _Info.Avatar.GetComponent<RemoveEffect>();
            // Unsubscribing first keeps OnEnd from being attached twice to the same event.
            re.onEnd -= OnEnd;
            re.onEnd += OnEnd;

        }
    }
    private void OnEnd()
    {
        SPAWNER.TimeToDie(_Info.WID);
    }
}
