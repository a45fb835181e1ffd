/*
 * Shows a player nick on two GUIText children found by name, "main" and "second". Only main gets a
 * side colour, and second is drawn 1.6 pixels right and down from it.
 */
using UnityEngine;

public class NickView : MonoBehaviour
{
    GUIText one;
    GUIText two;

    void Awake()
    {
        GUIText[] gts = GetComponentsInChildren<GUIText>();


        foreach(GUIText gt in gts) {

            if (gt.name == "main") one = gt;
            if (gt.name == "second") two = gt;
        }
    }

    public void setNick(string nick, int sid)
    {
        string color;

        // Side 1 is cyan and side 2 is red; 0 and any other value give white.
        switch(sid)
        {
            case 0:
                color = "white";
                break;

            case 1:
                color = "cyan";
                break;

            case 2:
                color = "red";
                break;
            default:
                color = "white";
                break;
        }


        one.text = nick;

        one.text = "<color=" + color + ">" + nick + "</color>";
        two.text = nick;
    }

    public void setPos(Vector3 pos)
    {
        // For example, pos (100, 50) puts main at (100, 50) and second at (101.6, 48.4).
        one.pixelOffset = new Vector2(pos.x, pos.y);
        two.pixelOffset = new Vector2(pos.x + 1.6f, pos.y - 1.6f);
    }
}
