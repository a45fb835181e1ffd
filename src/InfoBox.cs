/*
 * Hides or shows this object's info box depending on whether the local player is near and the
 * object can be seen from the main camera. Update throttles the work through NextTestTime, then
 * refreshes DisToMe from Me.getPos before UpdateVisibility reads it. Visibility changes go through
 * SetVisibled and SetUnVisibled, which call UI.ShowHideInfoBox only when isVisible actually flips.
 * UI is read from the parent in Start, so the parent must carry UltrasInfo.
 */
using UnityEngine;

public class InfoBox : MonoBehaviour
{
    Spawner SPAWNER;
    float DIST = 50.0f;
    public bool isVisible = true;
    System.DateTime NextTestTime;
    public Transform LastHit;
    public string Msg = "";//DEBUG

    public float DisToMe = 1000.0f;
    public UltrasInfo UI;

    // Use this for initialization
    void Start()
    {
        SPAWNER = Spawner.getInstance();
        UI = transform.parent.GetComponent<UltrasInfo>();
    }

    // Update is called once per frame
    void Update()
    {
        // The check runs once per cTime.AddNow(1 * 1000) interval rather than every frame;
        // NextTestTime starts at DateTime's default, so the first Update passes.
        if(cTime.Now < NextTestTime) return;
        NextTestTime = cTime.AddNow(1 * 1000);

        UpdateDistToMe();
        UpdateVisibility();
    }

    void UpdateDistToMe() {
        DisToMe = Vector3.Distance(transform.position, Me.getPos());
    }
    void OnDrawGizmosSelected()
    {
        Camera cam = Camera.main;
        Vector3 toOther = transform.position - cam.transform.position;
        Debug.DrawRay(cam.transform.position, toOther, Color.cyan);
    }
    
    void UpdateVisibility() {
        // Beyond DIST (50 units) the box is hidden without casting a ray; for example, DisToMe 60
        // hides it at once.
        if (DisToMe > DIST) {
            SetUnVisibled();
            Msg = "DisToMe>DIST";
            return;
        }
        Camera cam = Camera.main;
        Vector3 toOther = transform.position - cam.transform.position;
        float MAgn = Vector3.Distance(cam.transform.position, transform.position);
        Ray ray = new Ray(cam.transform.position, toOther);
        RaycastHit hit;
        // The ray runs from the camera toward this object and is cut at their distance, so only
        // something in between is hit; with nothing in between, the box is shown.
        if(Physics.Raycast(ray, out hit, MAgn)){
            LastHit = hit.transform;
            // A blocker tagged Dach hides the box only while its first child MeshRenderer is
            // enabled; a blocker with any other tag always hides it.
            if(hit.transform.tag != "Dach") {
                SetUnVisibled();
                Msg = "hit.transform.tag != Dach  " + hit.transform.tag;
            } else {
                MeshRenderer[] mrs = hit.transform.GetComponentsInChildren<MeshRenderer> ();
                MeshRenderer mr = mrs[0];
                if(mr.enabled){
                    SetUnVisibled();
                    Msg = "mr.enabled == true";
                } else {
                    SetVisibled();
                }
            }
        } else {
            SetVisibled();
        }
    }

    public void SetVisibled() {
        // Showing also needs UI.Show to be true, so the box can stay hidden even with a clear
        // view.
        if(!isVisible && UI.Show) {
            isVisible = true;
            UI.ShowHideInfoBox(isVisible);
        }
    }
    public void SetUnVisibled() {
        if(isVisible) {
            isVisible = false;
            UI.ShowHideInfoBox(isVisible);
        }
    }

    /// <summary>
    /// This resets the flag without calling UI.ShowHideInfoBox, so the next failing check is what
    /// hides the box again.
    /// </summary>
    void OnEnable() {
        isVisible = true;
    }

    public float getDisToMe() {
        return DisToMe;
    }

}
