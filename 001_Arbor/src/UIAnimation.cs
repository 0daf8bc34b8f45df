/*
 * Opens and closes a UI panel with DOTween. Opening activates the panel and slides it from its
 * rest position plus move back to rest, optionally growing from scale to one. Closing slides it
 * out to the offset and deactivates it when the tween completes. The tweens use SetUpdate(true),
 * so they run on unscaled time. When duration or TimeScaleManager.TimeScale is zero, both changes
 * are instant.
 */
using DG.Tweening;
using UnityEngine;

public class UIAnimation : MonoBehaviour
{
    [SerializeField]
    private Vector3 move;

    [SerializeField]
    private bool scaleChange;

    [SerializeField]
    private Vector3 scale = Vector3.zero;

    [SerializeField]
    private float duration = 0.3f;

    [SerializeField]
    private Ease ease = Ease.InOutBack;

    private Vector3 originalLocalPosition;

    private Vector3 moveLocalPosition;

    public bool IsActive
    {
        get { return gameObject.activeSelf; }
    }

    private RectTransform rect;

    private bool setupDone;

    private Tweener tweenerClose;

    private void Setup()
    {
        setupDone = true;

        rect = GetComponent<RectTransform>();
        originalLocalPosition = rect.localPosition;
        // Setup runs lazily on the first SetActive, so the position at that moment becomes the
        // rest position; for example, a rest of (0,0,0) with a move of (0,-200,0) gives
        // (0,-200,0).
        moveLocalPosition = originalLocalPosition + move;
    }

    public void Change()
    {
        Debug.Log("Change");
        // During a close slide, activeSelf is still true, so Change calls Disactivate, which
        // returns because the close is still playing.
        SetActive(!gameObject.activeSelf);
    }

    public void SetActive(bool active)
    {
        if (!setupDone)
        {
            Setup();
        }

        if (active)
            Activate();
        else
            Disactivate();
    }

    private void Activate()
    {
        // A panel still closing is opened again: its close slide is stopped.
        if (tweenerClose != null && tweenerClose.IsActive() && tweenerClose.IsPlaying())
            tweenerClose.Kill();
        else if (gameObject.activeSelf)
            return;

        gameObject.SetActive(true);

        if (duration == 0f || TimeScaleManager.TimeScale == 0f)
        {
            rect.transform.localPosition = originalLocalPosition;
            return;
        }

        // Opening always starts from the offset, so the full slide plays even after a close was
        // killed midway.
        rect.transform.localPosition = moveLocalPosition;

        rect.transform
            .DOLocalMove(originalLocalPosition, duration, false)
            .SetEase(ease)
            .SetUpdate(true);

        if (scaleChange)
        {
            // Scale starts at the serialized value (zero by default), so the panel grows from
            // nothing.
            rect.transform.localScale = scale;

            rect.transform
                .DOScale(Vector3.one, duration)
                .SetEase(ease)
                .SetUpdate(true);
        }
    }

    private void Disactivate()
    {
        // Closing an already inactive panel does nothing.
        if (!gameObject.activeSelf)
            return;

        if (duration == 0f || TimeScaleManager.TimeScale == 0f)
        {
            gameObject.SetActive(false);
            return;
        }

        // A close that is already running is left to finish rather than restarted.
        if (tweenerClose != null && tweenerClose.IsActive() && tweenerClose.IsPlaying())
            return;

        // Snapping to rest first makes every close travel the full distance.
        rect.transform.localPosition = originalLocalPosition;

        // Only the close tween is stored; Activate checks it to cancel a deactivation that is
        // still pending.
        tweenerClose = rect.transform
            .DOLocalMove(moveLocalPosition, duration, false)
            .SetEase(ease)
            .OnComplete(() => gameObject.SetActive(false))
            .SetUpdate(true);

        if (scaleChange)
        {
            rect.transform.localScale = Vector3.one;

            rect.transform
                .DOScale(scale, duration)
                .SetEase(ease)
                .SetUpdate(true);
        }
    }
}
