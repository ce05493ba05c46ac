/*
 * Shakes a camera by moving its local position to random points within a sphere around a rest
 * point until a countdown runs out, then snaps it back. Shake sets the countdown and radius, and
 * Update uses them up each frame. The rest point is captured in OnEnable, so the camera must be at
 * rest when the component is enabled.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public Transform camTransform;
    public float shakeDuration;
    public float shakeAmount = 0.05f;
    public float decreaseFactor = 1.0f;
    Vector3 originalPos;

    static CameraShake instance;
    public static CameraShake Instance
    {
        get
        {
            if (instance == null)
            {
                // The component is added to the main camera's object on first access, and its
                // Awake then picks up that camera's transform.
                instance = Camera.main.gameObject.AddComponent<CameraShake>();
            }
            return instance;
        }
    }

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    void OnEnable()
    {
        originalPos = camTransform.localPosition;
    }

    void Update()
    {
        if (shakeDuration > 0)
        {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
            // decreaseFactor sets how fast the countdown drains: at 2, a duration of 1 lasts half
            // a second.
            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shakeDuration = 0f;
            camTransform.localPosition = originalPos;
        }
    }
    public void Shake(float duration, float amount = 0.05f)
    {
        shakeDuration = duration;
        shakeAmount = amount;
    }
}
