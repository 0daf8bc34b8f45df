/*
 * Plays sound effects through two one-shot AudioSources, one normal and one soft, taking clips
 * directly or by index from the effect data's SFX list. It maps 0–1 volume settings to mixer
 * decibels and mutes the SE mixer parameter while the time scale is zero. It also silences the
 * listener from SceneLoadStart until the next single-mode scene load. The Volume field links
 * VolumeChange and Update: both store the SE level there, and Update writes it back to the mixer
 * when time resumes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
    /// <summary>
    /// Number of inactive AudioSource children that Start builds.
    /// </summary>
    [SerializeField] private int objectPoolLength = 20;
    [SerializeField] private float soundDistance = 7;

    /// <summary>
    /// Decibel range for a 0–1 setting: 0 maps to -20 dB and 1 maps to 0 dB.
    /// </summary>
    private static float Volume_MIN = -20;
    private static float Volume_MAX = 0;

    private bool muteSound;

    public float Volume = 1;
    private List<AudioSource> pool = new List<AudioSource>();

    public float CurrentVolume = 1;

    [SerializeField] private bool logSounds;
    [SerializeField] private AudioMixer audioMixer;
    [SerializeField] private AudioMixerGroup audioMixer_SE;

    [SerializeField] private float spatialBlend = 0.5f;

    [SerializeField] private AudioSource pool_OneShot;
    [SerializeField] private AudioSource pool_OneShot_Soft;

    void OnEnable()
    {
        SceneManager.sceneLoaded += SceneLoaded;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= SceneLoaded;
    }

    void Start()
    {
        // Each pooled source starts inactive, uses the configured spatial blend and minimum
        // distance, and is routed to the SE mixer group.
        for (int i = 0; i < objectPoolLength; i++)
        {
            GameObject effectGO = new GameObject();
            effectGO.transform.SetParent(Instance.transform);
            effectGO.name = "Sound Effect";

            AudioSource source = effectGO.AddComponent<AudioSource>();
            source.spatialBlend = spatialBlend;
            source.minDistance = Instance.soundDistance;
			effectGO.SetActive(false);

            SetAudioMixer(source);
            pool.Add(source);
        }
    }

    /// <summary>
    /// The mixer is touched only when the time scale actually changes, not on every frame.
    /// </summary>
    float lastTimeScale = 1;

    /// <summary>
    /// SE is muted at -80 dB while time is stopped, such as in menus, and restored to the level it
    /// had before, or to the SE volume set through VolumeChange meanwhile.
    /// </summary>
    private void Update()
    {
        if(lastTimeScale != Time.timeScale)
        {
            lastTimeScale = Time.timeScale;
            if (Time.timeScale == 0)
            {
                audioMixer.GetFloat(ConstantScriptable.Sound_SE, out Volume);
                audioMixer.SetFloat(ConstantScriptable.Sound_SE, -80);
            }
            else
            {
                // Any non-zero scale, for example 0.5, restores the level, not just a return to 1.
                audioMixer.SetFloat(ConstantScriptable.Sound_SE, Volume);
            }
        }
    }

    private IEnumerator ReturnToPool(GameObject obj, float delay)
    {
        // Coroutine that deactivates a pooled object after delay seconds.
        yield return new WaitForSeconds(delay);
        obj.SetActive(false);
    }

    public static void SceneLoadStart()
    {
        print("SceneLoadStart");
        // Silences everything through the listener. SceneLoaded raises it back to 1 only after a
        // single-mode load, so an additive load leaves it silent.
        AudioListener.volume = 0;
    }

    public void SceneLoaded(Scene nextScene, LoadSceneMode mode)
    {
        print("SceneLoaded");

        if (mode != LoadSceneMode.Additive)
        {
            print("SceneLoaded Single");

            AudioListener.volume = 1;

            // After a single-mode load, a full collection and unloading of unused assets frees
            // what the previous scene held.
            System.GC.Collect();
            Resources.UnloadUnusedAssets();
        }
        else
        {
            print("SceneLoaded Additive");
        }
    }

    public static void SetAudioMixer(AudioSource audioSource)
    {
        if (SoundManager.Instance == null)
        {
            return;
        }

        audioSource.outputAudioMixerGroup = SoundManager.Instance.audioMixer_SE;
    }

    public static void VolumeChange(string soundName, float volume)
    {
        if (SoundManager.Instance == null)
        {
            return;
        }

        // Linear map, then a cutoff. A setting of 0.8 gives -20 + 20 × 0.8 = -4 dB. A setting of
        // 0.05 gives -19, which is below -18, so it becomes -80 dB, the mixer's floor.
        volume = Volume_MIN + (Volume_MAX - Volume_MIN) * volume;
        if (volume < -18)
        {
            volume = -80;
        }

        SoundManager.Instance.audioMixer.SetFloat(soundName, volume);
        // Only the parameter named exactly "SE" updates Volume. A change made while time is
        // stopped therefore becomes the level that Update restores later.
        if (soundName == "SE")
        {
            SoundManager.Instance.Volume = volume;
        }
    }


    public static void PlaySound_OneShot(AudioClip clip)
    {
        if (SoundManager.Instance == null)
        {
            return;
        }

        if (clip == null)
        {
            return;
        }
        // PlayOneShot lets several clips overlap on the same source.
        SoundManager.Instance.pool_OneShot.PlayOneShot(clip);
    }    
    
    public static void PlaySound_OneShot_Soft(AudioClip clip)
    {
        if (SoundManager.Instance == null)
        {
            return;
        }

        if (clip == null)
        {
            return;
        }
        SoundManager.Instance.pool_OneShot_Soft.PlayOneShot(clip);
    }

    public static void PlaySound_PitchRandom(int index, float randomPercent = 10, Vector3 pos = new Vector3())
    {
        // With the default 10, the random offset lies in -0.1..0.1, so the pitch falls between 0.9
        // and 1.1.
        float pitch = 1 + Random.Range(-randomPercent / 100, randomPercent / 100);
        PlaySound(index, pitch, pos);
    }

    public static void PlaySound_PitchRandom(AudioClip clip, float randomPercent = 10, Vector3 pos = new Vector3())
    {
        float pitch = 1 + Random.Range(-randomPercent / 100, randomPercent / 100);
        PlaySound(clip, pitch, pos);
    }

    public static void PlaySound_PitchRandom_Soft(int index, float randomPercent = 10, Vector3 pos = new Vector3())
    {
        float pitch = 1 + Random.Range(-randomPercent / 100, randomPercent / 100);
        PlaySound_Soft(index, pitch, pos);
    }

    public static void PlaySound_PitchRandom_Soft(AudioClip clip, float randomPercent, Vector3 pos = new Vector3())
    {
        float pitch = 1 + Random.Range(-randomPercent / 100, randomPercent / 100);
        PlaySound_Soft(clip, pitch, pos);
    }

    public static void PlaySound_Soft(int index, float pitch = 1, Vector3 pos = new Vector3())
    {
        if (SoundManager.Instance == null)
        {
            return;
        }

        // An index past the end of the SFX list is ignored, so nothing plays.
        if(ScriptableObjectManager.EffectData.SFXList.Count <= index)
        {
            return;
        }

        PlaySound_Soft(ScriptableObjectManager.EffectData.SFXList[index], pitch, pos);
    }

    public static void PlaySound_Soft(AudioClip clip, float pitch = 1, Vector3 pos = new Vector3())
    {
        Instance.pool_OneShot_Soft.PlayOneShot(clip);
    }

    public static void PlaySound(int index, float pitch = 1, Vector3 pos = new Vector3())
    {
        if (SoundManager.Instance == null)
        {
            return;
        }

        if (ScriptableObjectManager.EffectData.SFXList.Count <= index)
        {
            return;
        }

        // The clip overload plays on the shared normal one-shot source, so overlapping calls mix
        // on one AudioSource.
        PlaySound(ScriptableObjectManager.EffectData.SFXList[index], pitch, pos);
    }

    public static void PlaySound(AudioClip clip, float pitch = 1, Vector3 pos = new Vector3())
    {
        SoundManager.Instance.pool_OneShot.PlayOneShot(clip);
    }
}
