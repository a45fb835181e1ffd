/*
 * Flag object that can be shown, hidden, placed at a position or attached to a world object that
 * the Spawner looks up by WID. While attached, LateUpdate copies that object's position and
 * rotation each frame, after the carrier has moved in Update.
 */
using UnityEngine;

public class FlagController : MonoBehaviour {
    Transform follow;
    bool hasParent = false;
    bool hasBeenTouched = false;

    void LateUpdate()
    {
        if (follow != null && hasParent) {
            transform.position = follow.position;
            transform.rotation = follow.rotation;
        }
    }

    public void hideFlag()
    {
        Debug.Log("HIDE FLAG");
        gameObject.SetActive(false);
    }

    public void showFlag()
    {
        Debug.Log("SHOW FLAG");
        gameObject.SetActive(true);
    }

    public void setParent(int wid)
    {
        Debug.Log("PARENT FLAG");
        follow = Spawner.getWO(wid).transform;
        hasParent = true;
    }

    /// <summary>
    /// Stops following but leaves the flag where it was last copied.
    /// </summary>
    public void unsetParent()
    {
        Debug.Log("UNPARENT FLAG");
        follow = null;
        hasParent = false;
    }

    public void setPosition(Vector3 pos)
    {
        Debug.Log("SHOW FLAG POS "+pos);
        transform.position = pos;
    }

}
