/*
 * Opens a window with no content of its own; Open ignores its payload.
 */
using System.Collections;
using UnityEngine;


public class winSterowanie : WIN
{

    public winSterowanie()
    {
    }

    public override void Open(ArrayList Da)
    {

    }
}
