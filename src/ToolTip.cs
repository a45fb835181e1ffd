/*
 * Shows the translated TEXT as a UI tooltip on hover, on click, or both, as set by onMouseOver and
 * onClick. Any tooltip event that is not a show with onMouseOver set hides the tooltip, and an
 * empty TEXT shows nothing.
 */
using UnityEngine;

public class ToolTip : MonoBehaviourExt
{   
	public string TEXT = "";
    public bool onClick = false;
    public bool onMouseOver = true;

    void OnTooltip (bool show)
    {
        if(show && onMouseOver) ShowTooltip ();
        else UITooltip.Hide ();
    }
    public void ShowTooltip() {
		if(TEXT!="") UITooltip.Show (Translate (TEXT));
    }
    
    public void SetText(string s) {
       TEXT = s;
    }

    public void OnClick()
    {
        if (!onClick) return;
        ShowTooltip();
    }

}
