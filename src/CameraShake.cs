using UnityEngine;

public class CameraShake : MonoBehaviour
{

    // Transform of the camera to shake. Uses the main camera's transform
    // if null.
    public Transform camTransform;

    // How long the object should shake for.
    public float shakeDuration = 0f;

    // Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;

    Vector3 originalPos;
    Vector3 randompos;
    public float worktime;
    /// <summary>
    /// The rest position is captured here, or in Update when the main camera is taken.
    /// </summary>
    void OnEnable()
    {
        if (camTransform != null)
        {
            originalPos = camTransform.localPosition;
        }
    }
    /// <summary>
    /// Picks a new offset within shakeAmount of the rest position and shakes towards it for 0.1
    /// seconds.
    /// </summary>
    public void Randomizer()
    {
        randompos = originalPos + Random.insideUnitSphere * shakeAmount;
        shakeDuration = 0.1f;
    }
    void Update()
    {
        if (camTransform == null && Camera.main != null)
        {
            camTransform = Camera.main.transform;
            originalPos = camTransform.localPosition;
        }

        // worktime bounds the whole effect; once it runs out the shake ends, the camera is put back
        // at rest and the component disables itself after this frame.
        if (worktime > 0)
        {
            worktime -= Time.deltaTime;
        }
        else { this.enabled = false; shakeDuration = 0; camTransform.localPosition = originalPos; }

        if (shakeDuration > 0)
        {
            // A factor of 5 per second eases in rather than snapping.
            camTransform.localPosition = Vector3.Lerp(camTransform.localPosition, randompos, Time.deltaTime * 5f);
            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shakeDuration = 0f;
            camTransform.localPosition = Vector3.Lerp(camTransform.localPosition, originalPos, Time.deltaTime * 5f);
        }
    }

    
}
