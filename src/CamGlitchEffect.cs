/*
 * Camera post effect that, once Play is called, blits the screen through the glitch shader with an
 * intensity rising to maxIntensity and back to zero over duration seconds; otherwise it copies the
 * image unchanged.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CamGlitchEffect : MonoBehaviour
{
    [Header("Shader + ustawienia")]
    public Shader glitchShader;
    [Range(0f, 1f)] public float maxIntensity = 0.85f;
    [Tooltip("Czas trwania efektu w sekundach (np. 0.45)")]
    public float duration = 0.45f;

    private Material _mat;
    private float _t;
    private bool _playing;

    /// <summary>
    /// Inspector trigger: Update turns it into one Play call and clears it.
    /// </summary>
    public bool PlayNow;

    void Awake()
    {
        if (glitchShader != null) _mat = new Material(glitchShader);
    }
    void Update()
    {
        if (!PlayNow)
        {
            return;
        }

        Play();

        PlayNow = false;
    }

    /// <summary>
    /// Restarts the ramp from zero, even partway through an effect.
    /// </summary>
    public void Play()
    {
        _t = 0f;
        _playing = true;
    }

    void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        if (_mat == null || !_playing)
        {
            Graphics.Blit(src, dest);
            return;
        }

        _t += Time.deltaTime;
        // ADSR klik: 0 -> peak w połowie -> 0 na końcu
        float half = duration * 0.5f;
        // Tent shape: with duration 0.45 the peak falls at 0.225s, and at 0.1125s the intensity is
        // 0.5 × 0.85 = 0.425.
        float intensity =
            _t <= half ? Mathf.InverseLerp(0f, half, _t) :
                         1f - Mathf.InverseLerp(half, duration, _t);
        intensity = Mathf.Clamp01(intensity) * maxIntensity;

        _mat.SetFloat("_Intensity", intensity);
        _mat.SetFloat("_TimeY", Time.time);

        Graphics.Blit(src, dest, _mat);

        if (_t >= duration) _playing = false;
    }
}
