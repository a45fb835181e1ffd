/*
 * Defers a UITextList rebuild to the next Update. Rebuild only sets a flag, so several calls in
 * one frame cause a single rebuild, and one rebuild also runs on the first frame.
 */
using UnityEngine;

public class ChatPanelUpdate : MonoBehaviour
{
    UITextList uitl;
	bool tryUpdate=true;
    void Awake()
    {
        uitl=GetComponent<UITextList>();
    }

    void Update()
    {
        if (tryUpdate && uitl != null)
        {
            uitl.Rebuild();
            tryUpdate = false;
            Debug.Log("uitl:" + uitl.name);
        }
    }

    public void Rebuild()
    {
        tryUpdate=true;
    }

}
