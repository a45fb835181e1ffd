/*
 * Carries an ID, a data list and a window name for a quick-info button; it has no logic of its
 * own.
 */
using UnityEngine;
using System.Collections;

public class QuickInfoButton : MonoBehaviour
{
    public int ID;
    public System.Collections.ArrayList Dane;
    public string WinName = "";
}
