/*
 * Estimates how fast the DeeeerManager hitbox moves. Above requireSpeed it turns on the camera
 * effect and, in the Human state, the attack box, trails and rocket, while fading a looping drum
 * sound in and out. Speed is measured against a position refreshed every posCheckInterval of
 * unscaled time. The effect flags are cleared at each refresh, so effects stay on only while the
 * speed check keeps passing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Assertions;

public class SpeedEffect : UpdateFromEx
{
    [SerializeField] float requireSpeed = 1.5f;
    float stopCallTime_Original = 0.3f;
    [SerializeField]
    float maxVolume = 1.0f;
    [SerializeField]
    GameObject camEffect;
    [SerializeField]
    ParticleSystem humanRocket;
    [SerializeField]
    GameObject attackBox;

    [SerializeField]
    ThirdPersonEngineController.ThirdPersonEngine humanTPE;

    Transform dHitBoxTransform;

    Vector3 latestPos, speed;

    float posCheckTime = 0.1f, posCheckInterval = 0.1f;

    [SerializeField]AudioSource drum_Call;

    [SerializeField,Header("ドラム攻撃時１回のみ鳴る音")]
    AudioClip drum_Start;

    [SerializeField, Header("CALLに被せて再生される音")]
    AudioClip drum_Finish;

    [SerializeField]
    TrailRenderer trail_R, trail_L;

    float stopCallTime = 0;

    private bool ef_cam = false;
    private bool ef_rocket = false;
    private bool atBox = false;

    void Start()
    {
        dHitBoxTransform = DeeeerManager.Instance.DHitboxScript.transform;

        drum_Call.volume = 0;
        drum_Call.Play();

        humanRocket.Stop();
    }
    public override void UpdateMe()
    {
        // latestPos updates only every posCheckInterval, so the gap is divided by the time since
        // that refresh.
        speed = (dHitBoxTransform.position - latestPos) / (posCheckInterval - posCheckTime + Time.unscaledDeltaTime);

        // For example, two 0.02 s frames after a refresh, the divisor is 0.1 - 0.08 + 0.02 = 0.04,
        // so 0.08 units moved gives speed 2, above the default requireSpeed of 1.5.
        posCheckTime -= Time.unscaledDeltaTime;
        if(posCheckTime <= 0)
        {
            posCheckTime = posCheckInterval;

            ef_cam = false;
            ef_rocket = false;
            atBox = false;

            latestPos = dHitBoxTransform.position;
        }

        if (speed.magnitude > requireSpeed && !DeeeerManager.Instance.DHumanScript.IsPlayingAnim)
        {
            ef_cam = true;

            if (DeeeerManager.StateEquals(DSTATE.Human))
            {
                ef_rocket = true;
                atBox = true;
            }
        }

        camEffect.SetActive(ef_cam);
        attackBox.SetActive(atBox);
        trail_R.enabled = atBox;
        trail_L.enabled = atBox;
        
        if(ef_rocket && humanTPE.isGrounded)
        {
            // Grounded rocket frames keep resetting the stop timer, so the fade-out waits
            // stopCallTime_Original seconds after the effect ends.
            stopCallTime = stopCallTime_Original;

            //パーティクルが再生されてない＆現在の時代がスペースではない
            if (!humanRocket.isPlaying && EraManager.CurrentEra != EraType.Space)
            {
                humanRocket.Play();
            }

            // Starts the fade-in only from silence, so held frames do not stack tweens.
            if(drum_Call.volume == 0)
            {
                drum_Call.DOFade(maxVolume, 0.2f).SetUpdate(true);
            }
        }
        else
        {
            //どこかのタイミングで止める
            stopCallTime -= Time.unscaledDeltaTime;

            // Fades out only once the volume equals maxVolume, which is after the fade-in tween
            // has finished.
            if (stopCallTime <= 0 && drum_Call.volume == maxVolume)
            {
                drum_Call.DOFade(0, 0.2f).SetUpdate(true);
                stopCallTime = stopCallTime_Original;

                humanRocket.Stop();
            }
        }
    }
    public Vector3 DeerSpeed()
    {
        return speed;
    }
}
