/*
 * Wraps a HighlightingSystem.Highlighter, adding one when the object has none, so that callers can
 * set the highlight colour and the occluder flag. Init must run first, or every other method does
 * nothing.
 */
using UnityEngine;

public class Glow : MonoBehaviour
{

    protected HighlightingSystem.Highlighter h;
    public bool seeThrough;
    protected bool _seeThrough;

    public void Init()
    {
        if (h == null) h = GetComponent<HighlightingSystem.Highlighter>();
        if (h == null) h = gameObject.AddComponent<HighlightingSystem.Highlighter>();

        // Overlay is switched off once, during setup.
        if (h != null) h.overlay = false;
    }

    public void Red()
    {
        GlowColor(Color.red);
    }

    public void Blue()
    {
        GlowColor(Color.blue);
    }

    public void GlowColor(Color c) { if (h != null) h.Hover(c); }

    public void OccluderOn()
    {
        OccluderOnOff(true);
    }

    public void OccluderOnOff(bool s)
    {
        if (h != null) h.occluder = s;
    }

    public void ReinitMaterials()
    {
        if (h != null) h.SetDirty();
    }
}
