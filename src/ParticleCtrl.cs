/*
 * Calls onEnd once a particle system on the object or a child has played and then stopped; init
 * rearms it for reuse.
 */
using UnityEngine;
using System;


public class ParticleCtrl : MonoBehaviour
{
    ParticleSystem PS = null;

    bool isPlayed = false; // Musi zostac odpalony
    public Action<GameObject> onEnd;

    public void init(){
        if (PS == null)
            PS = gameObject.GetComponent<ParticleSystem>();
        if (PS == null)
            PS = gameObject.GetComponentInChildren<ParticleSystem>();
        if (PS == null)
            return;

        isPlayed = false;
    }

    /// <summary>
    /// Expects init to have found a system. isPlayed makes onEnd fire once per playback, never
    /// before playback starts.
    /// </summary>
    public void Update(){
        if (PS.isPlaying == true)
            isPlayed = true;
        if (isPlayed == true && PS.isPlaying == false){
            isPlayed = false;
            if (onEnd != null)
                onEnd(this.gameObject);
        }
    }
}
