/*
 * Holds clips that SoundsManager registers under this object's name and picks from at random.
 */
using UnityEngine;

public class SoundsGroup : MonoBehaviour
{
    public AudioClip[] Sounds;
}
