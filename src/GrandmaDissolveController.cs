/*
 * Dissolve effect for all child renderers, inactive ones included, driven by a _Dissolve shader
 * value written through MaterialPropertyBlocks so that shared materials are not modified. Dissolve
 * out ramps the value from 0 to 1 over duration, then can turn renderers off and calls the
 * inherited onEnd callback. Dissolve in jumps to 1 and ramps back to 0 without calling it.
 * evt_Remove starts a dissolve out together with the main camera's glitch effect.
 */
using UnityEngine;

public class GrandmaDissolveController : RemoveEffect
{
    [Header("Timing")]
    public float duration = 0.5f;

    [Header("Shader params")]
    public Color edgeColor = new Color(1f, 0.85f, 0.1f, 1f);
    [Range(0.001f, 0.1f)]
    public float edgeWidth = 0.03f;

    public bool disableRenderersAtEnd = true;

    // API
    public bool PlayDissolveOutNow;
    public bool PlayDissolveInNow;

    private static readonly int ID_Dissolve = Shader.PropertyToID("_Dissolve");
    private static readonly int ID_EdgeColor = Shader.PropertyToID("_EdgeColor");
    private static readonly int ID_EdgeWidth = Shader.PropertyToID("_EdgeWidth");

    private Renderer[] _renderers;
    private MaterialPropertyBlock _mpb;

    private float _t;
    private bool _playing;
    private bool _reverse;
    private float _value; 

    void Awake()
    {
        _renderers = GetComponentsInChildren<Renderer>(true);
        _mpb = new MaterialPropertyBlock();
        ApplyStaticParams();
        // Starts at 0, the value a dissolve out begins from.
        SetDissolveInstant(0f);
    }

    void ApplyStaticParams()
    {
        foreach (var r in _renderers)
        {
            if (r == null) continue;
            // Reading the block first keeps values already set on the renderer; the single block
            // object is reused for every renderer.
            r.GetPropertyBlock(_mpb);
            _mpb.SetColor(ID_EdgeColor, edgeColor);
            _mpb.SetFloat(ID_EdgeWidth, edgeWidth);
            r.SetPropertyBlock(_mpb);
        }
    }

    public void evt_Remove()
    {
        var cam = Camera.main;
        if (cam != null)
        {
            var glitch = cam.GetComponent<CamGlitchEffect>();
            if (glitch) glitch.Play();
        }

        PlayDissolveOut();
    }

    public bool isPlayng
    {
        get
        {
            return _playing;
        }
    }

    public void PlayDissolveOut()
    {
        EnableAllRenderers(true);
        _t = 0f;
        _playing = true;
        _reverse = false;
    }

    public void PlayDissolveIn()
    {
        EnableAllRenderers(true);
        _t = 0f;
        _playing = true;
        _reverse = true;
        // Jumping to 1 here means the renderers show the fully dissolved end until Update starts
        // ramping down.
        SetDissolveInstant(1f);
    }

    void Update()
    {
        if (PlayDissolveOutNow)
        {
            PlayDissolveOut();
            PlayDissolveOutNow = false;
        }
        if (PlayDissolveInNow)
        {
            PlayDissolveIn();
            PlayDissolveInNow = false;
        }

        if (!_playing) return;

        _t += Time.deltaTime;
        // Worked example: duration 0.5 and 0.1s elapsed give a = 0.2, so a dissolve out writes 0.2
        // and a dissolve in writes 0.8; a duration of 0 or less finishes on the first frame.
        float a = duration <= 0f ? 1f : Mathf.Clamp01(_t / duration);
        _value = _reverse ? (1f - a) : a;
        ApplyDissolve(_value);

        // Renderers are turned off and onEnd is called only at the end of a dissolve out.
        if (a >= 1f)
        {
            _playing = false;
            if (!_reverse && disableRenderersAtEnd) EnableAllRenderers(false);
            if (!_reverse && onEnd != null) onEnd(); // powiadomienie o zakończeniu dissolve OUT
        }

    }

    void ApplyDissolve(float v)
    {
        foreach (var r in _renderers)
        {
            if (r == null) continue;
            r.GetPropertyBlock(_mpb);
            _mpb.SetFloat(ID_Dissolve, v);
            r.SetPropertyBlock(_mpb);
        }
    }

    void SetDissolveInstant(float v)
    {
        _value = v;
        ApplyDissolve(v);
    }

    void EnableAllRenderers(bool enabled)
    {
        foreach (var r in _renderers)
            if (r != null) r.enabled = enabled;
    }

    /// <summary>
    /// Clears every property on the blocks, sets edge colour and width again and turns renderers
    /// back on, so a later dissolve keeps the edge settings.
    /// </summary>
    void OnDisable()
    {
        // Stops any running dissolve so that re-enabling does not resume it.
        _playing = false;
        foreach (var r in _renderers)
        {
            if (r == null) continue;
            r.GetPropertyBlock(_mpb);
            // Clearing also drops _Dissolve, so the renderers fall back to the material's own
            // value.
            _mpb.Clear();
            r.SetPropertyBlock(_mpb);
        }
        ApplyStaticParams();
        EnableAllRenderers(true);
    }
}
