/*
 * Carries inspector data for a promo button: a list, a command string and a close flag; it has no
 * logic of its own.
 */
using UnityEngine;
using System.Collections;

public class PromoButton : MonoBehaviour
{   
    public ArrayList Dane;
    public string Com = "";
    public bool CloseAfterOpen;
}
