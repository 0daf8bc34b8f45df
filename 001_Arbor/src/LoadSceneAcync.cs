/*
 * Loading-screen singleton that loads the scene whose name SceneChanger.Load left in PlayerPrefs.
 * Start runs Initialize, which reads that name and starts the LoadAsyncScene coroutine. The
 * coroutine first makes sure the persistent manager container exists, then loads the target scene.
 * Meanwhile Update moves the slider back and forth and scrubs a paused animator state to match, so
 * the bar loops and does not show real load progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// シーン読込を行う。
/// </summary>
public class LoadSceneAcync : SingletonMonoBehaviour<LoadSceneAcync>
{
    /// <summary>
    /// ロードの進みを表すスライダー
    /// </summary>
    [SerializeField] private Slider loadSlider = default;

    /// <summary>
    /// 読込アニメーション
    /// </summary>
    [SerializeField] private Animator animator = default;

    /// <summary>
    /// スライダーを動かす速度。
    /// </summary>
    private float sliderMoveSpeed = 5;

    /// <summary>
    /// シーン名
    /// </summary>
    private string sceneName;

    /// <summary>
    /// スライダーの値
    /// </summary>
    private float sliderValue = 0;

    /// <summary>
    /// スライダー値を反転するかどうか。
    /// </summary>
    private bool silderReverce = false;

    private static bool s_sawSplash = false;


    public static bool IsLoading()
    {
        // True while the singleton's Instance is non-null; SceneChanger.Load checks this and
        // ignores any new request while a load is running.
        return Instance != null;
    }
    private void Awake()
    {
        // Speed 0 freezes the animator, so the state only moves when Update passes it a new
        // normalized time.
        animator.speed = 0;
        animator.CrossFade("Deer Image Neck Long", 0, layer:0, normalizedTimeOffset: 0);
    }

    /// <summary>
    /// 事前設定。
    /// </summary>
    private void Initialize()
    {
        sceneName = PlayerPrefs.GetString(SaveKeyUtility.LoadScene, SceneName.Title);
        // Also falls back to the title scene when the stored name is empty.
        if (sceneName == "") sceneName = SceneName.Title;
        PlayerPrefs.SetString(SaveKeyUtility.LoadScene, null);

        animator.speed = 0;
        StartCoroutine(LoadAsyncScene());
    }

    private void Start()
    {
        Initialize();
    }

    /// <summary>
    /// シーンをロードする。
    /// </summary>
    /// <returns></returns>
    private IEnumerator LoadAsyncScene()
    {
        print($"sceneName : {sceneName}");

        // Managerを表示させる。
        if (!SpawnManagerContainer.s_created)
        {
            // The flag is set before the prefab finishes loading, so a second run of this
            // coroutine during the wait does not create another container.
            SpawnManagerContainer.s_created = true;
            var request = Resources.LoadAsync("Prefabs/ManagerContainer (DontDestroy)");
            while (!request.isDone) yield return null;
            Instantiate(request.asset as GameObject);
        }

        // シーンのロードが完全に終わるまで何もしない。
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(sceneName);
        while (!asyncLoad.isDone) yield return null;
    }

    private void Update()
    {
        // スライダーをゆっくり動かす
        if (silderReverce)
        {
            // The value changes by 0.5 per second, so one sweep from 0 to 1 takes two seconds; at
            // 60 fps each frame adds about 0.0083.
            sliderValue -= Time.deltaTime * 0.5f;
            sliderValue = sliderValue <= 0 ? 0 : sliderValue;
        }
        else
        {
            sliderValue += Time.deltaTime * 0.5f;
            sliderValue = sliderValue >= 1 ? 1 : sliderValue;
        }
        loadSlider.value = sliderValue;

        // A zero-length crossfade with the slider value as the normalized offset jumps the frozen
        // animation to the same fraction as the bar.
        animator.CrossFade("Deer Image Neck Long", 0, layer: 0, normalizedTimeOffset: sliderValue);

        // The direction flips on the frame the value is clamped to either end, so the bar bounces
        // between 0 and 1 until this object goes away.
        if (sliderValue >= 1 || sliderValue <= 0)
            silderReverce = !silderReverce;
    }
}
