/*
 * Shakes the object's local position by random jitter for a set time, then eases it back toward
 * the start point moved back by cameraDistance along local forward. The mouse wheel changes that
 * distance while not paused, and each change shows the distance button, which hides about a second
 * after the last change.
 */
using UnityEngine;
using Cinemachine;

public class CameraShake : UpdateFromEx
{
    [SerializeField] float duration = .3f;
    [SerializeField] float magnitude = .3f;
    [SerializeField] float returnSpeed;
    Vector3 originalPos;
    float remainShakeTime;
    [SerializeField] public float cameraDistance;
    float UITime = 1;
    float remainUITime;
    float lastCameraDistance;
    // Use this for initialization
    void Start()
    {
        originalPos = transform.localPosition;
        remainUITime = UITime;
        cameraDistance = SettingsManager.DSettings.CameraDistance;
    }

    public void Shake()
    {
        CinemachineBrainChanger.EnableCinemachineBrain();
        // Max keeps a new shake from cutting short a longer one already running.
        remainShakeTime = Mathf.Max(duration, remainShakeTime);
    }

    public override void UpdateMe()
    {
        ShakeUpdate();
        CameraDistanceUpdate();
    }

    void ShakeUpdate()
    {
        if (remainShakeTime > 0)
        {
            remainShakeTime -= Time.deltaTime;

            Vector3 localPosition = transform.localPosition;
            // Offsets are added to the current position rather than to originalPos, so the jitter
            // drifts from frame to frame until the return Lerp pulls it back.
            float x = localPosition.x + Random.Range(-1f, 1f) * magnitude;
            float y = localPosition.y + Random.Range(-1f, 1f) * magnitude;
            float z = localPosition.z + Random.Range(-1f, 1f) * magnitude;


            transform.localPosition = new Vector3(x, y, z);
        }
        else
        {
            // Each frame covers returnSpeed * deltaTime of the remaining gap, so the approach
            // slows as the camera nears the target.
            transform.localPosition = Vector3.Lerp(transform.localPosition, originalPos - Vector3.forward * cameraDistance, returnSpeed * Time.deltaTime);
        }
    }

    void CameraDistanceUpdate()
    {
        if (TimeScaleManager.TimeScale == 0) return;
        cameraDistance += Input.GetAxis("Mouse ScrollWheel");
        // Example: a distance of 4.8 plus a wheel step of 0.5 gives 5.3, which is clamped to 5.
        cameraDistance = Mathf.Clamp(cameraDistance, -2.5f, 5f);

        if (cameraDistance != lastCameraDistance)
        {
            lastCameraDistance = cameraDistance;
            remainUITime = UITime;
            UIManager.Instance.CamDistanceButton.SetActive(true);
            CinemachineBrainChanger.EnableCinemachineBrain();
        }
        else
        {
            remainUITime -= Time.deltaTime;
            if (remainUITime < 0)
            {
                // Parking the timer at 100 makes the hide run once instead of every frame, until
                // the next change resets it.
                remainUITime = 100;
                UIManager.Instance.CamDistanceButton.SetActive(false);
            }
        }
    }
}
