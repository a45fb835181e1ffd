using UnityEngine;

/// <summary>
/// Base class for removal effects; the owner sets onEnd to be told when the effect finishes.
/// </summary>
public class RemoveEffect : MonoBehaviour
{    
    public System.Action onEnd; // callback gdy effect się skończy
}
