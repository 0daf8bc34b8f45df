using UnityEngine;

public class ChainSaw_Controller : UpdateFromEx
{
    [SpaceAttribute(10)]
    [Header("Chain")]
    [SerializeField] float chain_speed = 5;
    [SpaceAttribute(10)]
    [Header("Audio")]
    [SerializeField] AudioClip clip_start;
    [SerializeField] AudioClip clip_cut;
    [SerializeField] AudioClip clip_idle;
    [SerializeField] AudioClip clip_end;

    AudioSource a_source;
    ParticleSystem ps_sparks;
    ParticleSystem ps_smoke;
    Renderer rend_chain;

    Vector2 uvOffset;
    float uvSpeedX;
    bool is_cutting;

    [SerializeField] DHitColliderSpecial dHitColliderSpecial;
    float hitSoundTime;

    void Start()
    {
        // These lookups follow fixed child paths; if any child is missing, Find returns null and
        // Start throws.
        rend_chain = transform.Find("Mesh").Find("chain").GetComponent<Renderer>();
        ps_sparks = transform.Find("FX").Find("Spark_Particle").GetComponent<ParticleSystem>();
        ps_smoke = transform.Find("FX").Find("Smoke_Particle").GetComponent<ParticleSystem>();
        a_source = transform.Find("FX").Find("Audio").GetComponent<AudioSource>();

        SoundManager.SetAudioMixer(a_source);

        is_cutting = false;

        // Turns the saw off only if the hit collider was already active. Otherwise both
        // End_Cutting and the active check return at once.
        Use_Finish();
    }

    public override void UpdateMe()
    {
        if(!dHitColliderSpecial.IsActive)
        {
            return;
        }

        // The offset grows without limit; at chain_speed 5, two seconds of use give an x offset of
        // 10, which the texture wraps.
        uvSpeedX += Time.deltaTime * chain_speed;
        uvOffset = new Vector2(uvSpeedX, 0);
        rend_chain.material.SetTextureOffset("_MainTex", uvOffset);

        // The 0.4 s grace timer counts down only while nothing is hit, and Start_Cutting refills
        // it, so short gaps between hits keep the cutting sound going.
        if(!dHitColliderSpecial.IsHitting)
        {
            hitSoundTime -= Time.deltaTime;
            if (hitSoundTime <= 0)
            {
                End_Cutting();
            }
        }
    }

    public void Start_Cutting()
    {
        // The timer is refilled even when already cutting, because that is what keeps the cut
        // alive from hit to hit.
        hitSoundTime = 0.4f;

        if (is_cutting)
        {
            return;
        }

        is_cutting = true;

        if (!ps_sparks.isPlaying)
        {
            ps_sparks.Play();
        }

        a_source.clip = clip_cut;
        a_source.Play();
    }

    void End_Cutting()
    {
        if (!is_cutting)
        {
            return;
        }

        is_cutting = false;

        if (ps_sparks.isPlaying)
        {
            ps_sparks.Stop(false, ParticleSystemStopBehavior.StopEmitting);
        }
        
        // The idle loop only replaces the cutting clip if audio was playing, so a stopped saw
        // stays silent.
        if (a_source.isPlaying)
        {
            a_source.clip = clip_idle;
            a_source.Play();
        }
    }

    public void Use_Start()
    {
        // This guard keeps the start sound and smoke from restarting while the saw is already
        // running.
        if(dHitColliderSpecial.IsActive)
        {
            return;
        }

        dHitColliderSpecial.IsActive = true;

        if(ps_smoke != null)
        {
            ps_smoke.Play();
        }

        a_source.clip = clip_idle;
        a_source.Play();

        SoundManager.PlaySound(clip_start, 1);
    }

    public void Use_Finish()
    {
        End_Cutting();

        if(!dHitColliderSpecial.IsActive)
        {
            return;
        }

        dHitColliderSpecial.IsActive = false;

        if (ps_smoke != null)
        {
            ps_smoke.Stop(false, ParticleSystemStopBehavior.StopEmitting);
        }

        if(ps_sparks != null)
        {
            ps_sparks.Stop(false, ParticleSystemStopBehavior.StopEmitting);
        }

        // The end sound plays only when the loop was playing, so calling Use_Finish on a silent
        // saw makes no sound.
        if (a_source.isPlaying)
        {
            a_source.Stop();
            SoundManager.PlaySound(clip_end, 1);
        }
    }
}
