/*
 * Plays background music through one looping AudioSource and chooses among three layers: a normal
 * clip set by the static play calls, a DLC battle clip, and the jukebox, which wins over both.
 * Each static entry point does nothing without a live Instance. Otherwise it stores its layer
 * state and calls Apply, which picks the clip, restarts playback only when that clip changed or is
 * not playing, resets the volume and raises BGMChanged. A stop flag blocks Apply until a play or
 * resume call clears it. A non-additive scene load drops the jukebox and DLC layers but keeps the
 * normal clip.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

/// <summary>
/// BGM を鳴らす。
/// 通常の曲（災害レベル・タイトル・ボスなど）の上に、DLC 戦の曲、さらにその上にジュークボックスの曲が優先して鳴る。
/// 曲は ScriptableObjectManager.EffectData.BGM から取る。
/// </summary>
public class BGMManager : SingletonMonoBehaviour<BGMManager>
{
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioMixerGroup audioMixer_BGM;

    /// <summary>
    /// 無音にする・元の音量に戻す時にかかる秒数（警察が来ない時のフェード）。
    /// </summary>
    [SerializeField] private float fadeTime = 2f;

    /// <summary>
    /// 鳴っている曲が変わった時に呼ばれる。
    /// </summary>
    public event Action BGMChanged;

    /// <summary>
    /// originalVolume is the source volume read in Awake, and fades and new clips measure against
    /// it. Update moves the volume toward targetVolume.
    /// </summary>
    private float originalVolume = 1;
    private float targetVolume = 1;

    // 通常の曲
    private AudioClip normalClip;
    // コアラが来る前に鳴っていた曲
    private AudioClip beforeKoalaClip;
    // DLC 戦の曲。null なら DLC 戦ではない
    private AudioClip dlcClip;
    /// <summary>
    /// isJuke puts the jukebox clip above the DLC and normal clips. isStopped makes Apply return
    /// without touching playback.
    /// </summary>
    private bool isJuke;
    private bool isStopped;

    /// <summary>
    /// Data returns this when ScriptableObjectManager or its EffectData is missing, so clip lookups
    /// read fields of a fresh BGM instead of dereferencing null.
    /// </summary>
    private static readonly BGM emptyBGM = new BGM();

    private static BGM Data
    {
        get
        {
            if (!ScriptableObjectManager.Instance || ScriptableObjectManager.EffectData == null) return emptyBGM;
            return ScriptableObjectManager.EffectData.BGM;
        }
    }

    public override void Awake()
    {
        base.Awake();
        // The source is looked up and then created, so Awake always leaves one to play on. Loop is
        // forced on for every clip.
        if (!audioSource) audioSource = GetComponent<AudioSource>();
        if (!audioSource) audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.loop = true;
        if (audioMixer_BGM) audioSource.outputAudioMixerGroup = audioMixer_BGM;
        originalVolume = audioSource.volume;
        targetVolume = originalVolume;
    }

    void OnEnable()
    {
        SceneManager.sceneLoaded += SceneLoaded;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= SceneLoaded;
    }

    /// <summary>
    /// シーンが切り替わったらジュークボックスと DLC 戦の曲は引き継がない。
    /// </summary>
    void SceneLoaded(Scene nextScene, LoadSceneMode mode)
    {
        // Additive loads keep both layers. No Apply runs here, so the current clip plays on until
        // the next play call.
        if (mode == LoadSceneMode.Additive) return;
        isJuke = false;
        dlcClip = null;
    }

    void Update()
    {
        // フェード。時間停止中（メニュー）でも進む
        if (audioSource.volume != targetVolume)
        {
            // The fade speed is full volume per fadeTime, so a full fade takes fadeTime seconds.
            // For example, with volume 1 and fadeTime 2 it moves 0.5 per second. The 0.01 floor
            // avoids dividing by zero.
            float speed = originalVolume / Mathf.Max(fadeTime, 0.01f);
            audioSource.volume = Mathf.MoveTowards(audioSource.volume, targetVolume, speed * Time.unscaledDeltaTime);
        }
    }

    #region 通常の曲

    public static void PlayBGM(DisasterLevel disasterLevel)
    {
        if (!Instance) return;
        Instance.PlayNormal(DisasterBGM(disasterLevel));
    }

    public static void PlayBGM(AudioClip clip)
    {
        if (!Instance) return;
        Instance.PlayNormal(clip);
    }

    public static void PlayBGM_Title()
    {
        if (!Instance) return;
        Instance.PlayNormal(Data.BGM_Title);
    }

    public static void PlayBGM_WARP()
    {
        if (!Instance) return;
        Instance.PlayNormal(Data.BGM_WARP);
    }

    public static void PlayBGM_BossDog()
    {
        if (!Instance) return;
        Instance.PlayNormal(Data.BGM_BossDog);
    }

    public static void PlayBGM_BossDeer()
    {
        if (!Instance) return;
        Instance.PlayNormal(Data.BGM_BossDeer);
    }

    /// <summary>
    /// 死んだ時は不気味な曲にする。
    /// </summary>
    public static void PlayInDead()
    {
        if (!Instance) return;
        Instance.PlayNormal(Data.BGM_Suspence);
    }

    public static void PlayBGM_KOALA()
    {
        if (!Instance) return;
        // 何度呼ばれても、コアラの前の曲を覚えておく
        if (Instance.normalClip != Data.BGM_KOALA)
        {
            Instance.beforeKoalaClip = Instance.normalClip;
        }
        Instance.PlayNormal(Data.BGM_KOALA);
    }

    /// <summary>
    /// コアラの曲が鳴っていたら、コアラが来る前の曲に戻す。
    /// </summary>
    public static void PlayBGM_KOALA_DIED()
    {
        if (!Instance) return;
        // This returns unless the koala clip is still the normal clip, so a later track is not
        // replaced. If the koala clip was the first normal clip, beforeKoalaClip is null and Apply
        // stops the source.
        if (Instance.normalClip != Data.BGM_KOALA) return;
        Instance.PlayNormal(Instance.beforeKoalaClip);
    }

    /// <summary>
    /// 止める。ResumeBGM で今の曲をまた鳴らす。
    /// </summary>
    public static void StopBGM()
    {
        if (!Instance) return;
        Instance.isStopped = true;
        // The chosen layers stay, so ResumeBGM or a play call starts the same clip again from its
        // beginning.
        Instance.audioSource.Stop();
    }

    public static void ResumeBGM()
    {
        if (!Instance) return;
        Instance.isStopped = false;
        Instance.Apply();
    }

    #endregion

    #region ジュークボックス・DLC

    public static void PlayJuke()
    {
        if (!Instance) return;
        Instance.isJuke = true;
        // Playing the jukebox also clears a StopBGM stop.
        Instance.isStopped = false;
        Instance.Apply();
    }

    public static void StopJuke()
    {
        if (!Instance) return;
        Instance.isJuke = false;
        Instance.Apply();
    }

    /// <summary>
    /// DLC 戦の曲。isBoth はイルカと竜巻の両方がいる時。
    /// 既に DLC 戦の曲が鳴っている時は、isForce でなければ一体用の曲に戻さない。
    /// </summary>
    public static void PlayDLC(bool isBoth, bool isForce = false)
    {
        if (!Instance) return;
        // For example, after PlayDLC(true), a call to PlayDLC(false) returns here and BGM_DLC_2
        // keeps playing. PlayDLC(false, true) switches to BGM_DLC.
        if (!isBoth && !isForce && Instance.dlcClip) return;
        Instance.dlcClip = isBoth ? Data.BGM_DLC_2 : Data.BGM_DLC;
        Instance.isStopped = false;
        Instance.Apply();
    }

    /// <summary>
    /// DLC 戦が終わったら通常の曲に戻す。
    /// </summary>
    public static void StopDLC()
    {
        if (!Instance) return;
        Instance.dlcClip = null;
        Instance.Apply();
    }

    /// <summary>
    /// 通常の曲の代わりに DLC 戦の曲が鳴っているか。
    /// </summary>
    public static bool IsNormalBGM_DLC()
    {
        if (!Instance) return false;
        // The clip converts through Unity's object-to-bool check, so an unassigned or destroyed
        // clip counts as false.
        return Instance.dlcClip;
    }

    #endregion

    #region 音量

    /// <summary>
    /// 少しずつ無音にする（しばらく警察が来ない時）。
    /// </summary>
    public void ChangeBGMVolume_Silent()
    {
        targetVolume = 0;
    }

    /// <summary>
    /// 少しずつ元の音量に戻す。
    /// </summary>
    public void ChangeBGMVolume_Original()
    {
        targetVolume = originalVolume;
    }

    #endregion

    private static AudioClip DisasterBGM(DisasterLevel disasterLevel)
    {
        BGM bgm = Data;
        // 未来（ボスデリアの街も未来）は専用の曲
        bool isFuture = EraManager.CurrentEra == EraType.Future || EraManager.CurrentEra == EraType.BossDeer;
        switch (disasterLevel)
        {
            case DisasterLevel.E: return isFuture ? bgm.BGM_Future : bgm.BGM_E;
            case DisasterLevel.D: return isFuture ? bgm.BGM_D_Future : bgm.BGM_D;
            case DisasterLevel.C: return isFuture ? bgm.BGM_C_Future : bgm.BGM_C;
            case DisasterLevel.B: return isFuture ? bgm.BGM_B_Future : bgm.BGM_B;
            default: return bgm.BGM_A;
        }
    }

    private void PlayNormal(AudioClip clip)
    {
        normalClip = clip;
        isStopped = false;
        Apply();
    }

    /// <summary>
    /// 優先順（ジュークボックス > DLC 戦 > 通常）で鳴らす曲を決めて、変わっていたら鳴らし直す。
    /// </summary>
    private void Apply()
    {
        // While stopped, layer changes are stored but not heard until a play or resume call clears
        // the flag.
        if (isStopped) return;

        AudioClip clip = normalClip;
        if (dlcClip) clip = dlcClip;
        if (isJuke) clip = Data.BGM_Juke;

        // A repeat call with the clip already playing does nothing, so PlayBGM at the same
        // disaster level neither restarts the track nor resets a fade.
        if (audioSource.clip == clip && audioSource.isPlaying) return;

        audioSource.clip = clip;
        // 新しい曲は元の音量から
        audioSource.volume = originalVolume;
        // This also cancels a silent fade, so ChangeBGMVolume_Silent must be called again after a
        // track change.
        targetVolume = originalVolume;
        if (clip)
        {
            audioSource.Play();
        }
        else
        {
            audioSource.Stop();
        }

        // This is raised after every real change, including a switch to no clip.
        if (BGMChanged != null) BGMChanged();
    }
}
