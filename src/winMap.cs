/*
 * Sizes the map's clip region from the map dimensions and anchors the YouAreHere marker at the
 * given position.
 */
using UnityEngine;
using System.Collections;
public class winMap : WIN
{

    public override void Open(ArrayList Da)
    {
        ArrayList W = (ArrayList)Da[2];
        int x                        = (int)W[0];
        int y                        = (int)W[1];
        int posX                     = (int)W[2];
        int posY                     = (int)W[3];

        UIPanel P_Grid = transform.Find("MAP").GetComponent<UIPanel>();
        Vector4 M = P_Grid.baseClipRegion;
        // Each unit of x and y adds 40 to the clip width and height on top of 30, so x 5 gives a
        // width of 230.
        M.z = 30+x * 40;
        M.w = 30 + y * 40;
        P_Grid.baseClipRegion = M;

        UISprite SP = transform.Find("MAP").Find("YouAreHere").GetComponent<UISprite>();

        // posY is turned into a distance from the top by y * 40 - posY, and the marker is 25 wide
        // and 40 tall. With y 5, posX 80 and posY 120, YD is 80 and the anchors are left 98, right
        // 123, top -70 and bottom -110.
        int XD = posX;
        int YD = y * 40 - posY;

        int X1 = 18 + XD;
        int X2 = X1 + 25;
        int Y1 = 10 - YD;
        int Y2 = Y1 - 40;

        SP.leftAnchor.absolute = X1;
        SP.rightAnchor.absolute = X2;
        SP.topAnchor.absolute = Y1;
        SP.bottomAnchor.absolute = Y2;

    }
}
