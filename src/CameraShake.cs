using UnityEngine;

public class CameraShake : MonoBehaviour
{

    // Transform of the camera to shake. Grabs the gameObject's transform
    // if null.
    public Transform camTransform;
    public float shake;
    // How much the camera shakes.
    public float shakeAmount = 0.7f;

    // How fast the shake will decrease.
    public float decreaseFactor = 1.0f;

    Vector3 originalPos;

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = (GetComponent(typeof(Transform)) as Transform);
        }
    }

    void OnEnable()
    {
        // The rest position is captured on enable, so moving the camera while disabled shifts
        // where each shake settles.
        originalPos = camTransform.localPosition;
    }

    public void DoShake(float _fTime)
    {
        shake = _fTime;
    }

    void Update()
    {
        if (shake > 0)
        {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
            // Shake is a time budget: DoShake(0.5) with decreaseFactor 2 lasts about 0.25 seconds.
            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            // Clamps an overshoot below zero and puts the camera back at its rest position.
            shake = 0f;
            camTransform.localPosition = originalPos;
        }
    }

    
}
