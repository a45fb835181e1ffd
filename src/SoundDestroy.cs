/*
 * Destroys its game object once the attached AudioSource stops playing; objects without one stay.
 */
using UnityEngine;

public class SoundDestroy : MonoBehaviour {

    private AudioSource AS;

    void Awake() {
        AS = transform.GetComponent<AudioSource>();

    }

    void Update() {
        if (AS) {
            if (!AS.isPlaying) {
                Destroy(gameObject);
            }
        }
    }
}
