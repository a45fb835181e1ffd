/*
 * Holds two inspector-filled transform lists, OnExplode and OnDestroy, with no behaviour.
 */
using UnityEngine;
using System.Collections.Generic;

public class DestroyObject : MonoBehaviour
{
    [Tooltip("W momencie zniszczenia")]
    public List<Transform> OnExplode;
    [Tooltip("Gdy jest juz rozwalony")]
    public List<Transform> OnDestroy;
}
