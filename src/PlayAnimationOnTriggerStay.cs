/*
 * Plays the attached animation while a collider tagged Fighter or Player stays in the trigger. A
 * child light fades in during playback and fades out after it ends. Awake needs both an Animation
 * and a child Light, and it starts the light off at zero intensity.
 */
using UnityEngine;

public class PlayAnimationOnTriggerStay : MonoBehaviour
{
    public Animation Anim;
    public Light Light;

    void Awake()
    {
        Anim = GetComponent<Animation>();
        Light = GetComponentInChildren<Light>();
        Anim.playAutomatically = false;
        Light.enabled = false;
        Light.intensity = 0.0f;
    }

    void OnTriggerStay(Collider other)
    {
        if (other.transform.tag != "Fighter" && other.transform.tag != "Player") return;
        if (!Anim.isPlaying)
        {
            Anim.Play();
            Light.enabled = true;
        }
    }
    void Update()
    {
        // The light fades out at 10 per second and in at 20 per second, capped at 5, so reaching
        // full brightness takes 0.25 s and going dark takes 0.5 s.
        if (!Anim.isPlaying && Light.enabled)
        {
            Light.intensity -= Time.deltaTime * 10.0f;
            if (Light.intensity <= 0.0f) Light.enabled = false;
        }
        else if (Anim.isPlaying && Light.intensity < 5.0f)
        {
            Light.intensity += Time.deltaTime * 20.0f;
            if (Light.intensity > 5.0f) Light.intensity = 5.0f;
        }
    }
}
