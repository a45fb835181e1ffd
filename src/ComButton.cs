/*
 * Holds data for a button: a command string, an argument list and a close-after-open flag, with no
 * behaviour of its own.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;
public class ComButton : MonoBehaviour
{
    public string Com = string.Empty;
    public ArrayList Dane;
    public bool CloseAfterOpen = false;
}
