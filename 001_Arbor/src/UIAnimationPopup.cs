/*
 * Slides a UI panel in or out with DOTween and switches it on or off. On the first SetActive call
 * it records where the panel rests. Showing snaps the panel to that spot plus move and tweens it
 * back home. Hiding tweens it out to the offset and deactivates the object when the tween
 * completes.
 */
using DG.Tweening;
using UnityEngine;
public class UIAnimationPopup : MonoBehaviour
{
    [SerializeField]
    private Vector3 move;
    [SerializeField]
    private float duration = .3f;
    [SerializeField]
    private Ease ease = Ease.InOutBack;
    private Vector3 originalLocalPosition;
    private Vector3 moveLocalPosition;
    public bool IsActive => gameObject.activeSelf;
    private RectTransform rect;

    private bool setupDone = false;

    private Tweener tweenerClose;

    /// <summary>
    /// Runs only once, on the first SetActive, so the resting position is whatever localPosition
    /// the panel has at that moment.
    /// </summary>
    private void Setup()
    {
        setupDone = true;
        rect = GetComponent<RectTransform>();
        originalLocalPosition = rect.localPosition;
        moveLocalPosition = originalLocalPosition + move;
    }

    public void Change()
    {
        print("Change");
        SetActive(!gameObject.activeSelf);
    }

    public void SetActive(bool active)
    {
        if (setupDone == false)
            Setup();

        if (active == true)
            Activate();
        else
            Disactivate();
    }

    private void Activate()
    {
        // A hide slide still running would move the popup away and switch it off.
        if (tweenerClose != null)
            tweenerClose.Kill();

        gameObject.SetActive(true);
        rect.transform.localPosition = moveLocalPosition;
        rect.DOLocalMove(originalLocalPosition, duration).SetEase(ease).SetUpdate(true);
    }

    private void Disactivate()
    {
        rect.transform.localPosition = originalLocalPosition;
        // SetUpdate(true) runs the slide independently of Time.timeScale, so it still plays while
        // the game is paused.
        tweenerClose = rect.DOLocalMove(moveLocalPosition, duration).SetEase(ease).OnComplete(() => gameObject.SetActive(false)).SetUpdate(true);
    }
}
