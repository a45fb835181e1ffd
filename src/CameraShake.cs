/*
 * Offsets this object's local position randomly for a set time after an optional delay, then puts
 * it back. Shake copies the public settings into private fields and records the start position,
 * and ShakeRoutine uses up those copies.
 */
using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour
{
    public float m_shakeDuration = .2f;
    public float m_shakeMagnitude = .1f;
    public float m_shakeDelay = .1f;
    
    private Vector3 originalPosition;
    
    private bool inProgress = false;
    private float shakeDuration;
    private float shakeMagnitude;
    
    
    public void Shake()
    {
        // A call made while a shake is running is ignored, so the saved position is never replaced
        // by an already displaced one.
        if (inProgress) return;
        
        inProgress = true;
        shakeDuration = m_shakeDuration;
        shakeMagnitude = m_shakeMagnitude;

        originalPosition = transform.localPosition;
        StartCoroutine(ShakeRoutine());
    }
    
    private IEnumerator ShakeRoutine()
    {
        if (m_shakeDelay > 0f)
            yield return new WaitForSeconds(m_shakeDelay);

        while (shakeDuration > 0f)
        {
            // insideUnitCircle has zero z, so the offset is only in local x and y, up to
            // shakeMagnitude long.
            transform.localPosition = originalPosition + (Vector3)Random.insideUnitCircle * shakeMagnitude;
    
            shakeDuration -= Time.deltaTime;
    
            yield return null;
        }
    
        transform.localPosition = originalPosition;
    
        inProgress = false;
    }
}
