/*
 * A pressure plate that tweens its local Y between Z_Normal and Z_Pressd when an accepted collider
 * enters or leaves its trigger. Once the pressed height is reached, it plays a sound and invokes
 * unityEvent half a second later. IsPressed and IsNotPressed read the actual height, so both are
 * false mid-tween. isPressing and isReturning stop repeated calls in the same direction from
 * restarting the tween.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class Switch : MonoBehaviour
{
    [SerializeField]
    private float Z_Normal;

    [SerializeField]
    private float Z_Pressd;
    [SerializeField]
    private float duration = 1;

    [SerializeField] SwitchKeyType keyType;
    [SerializeField] UnityEvent unityEvent;

    Tweener tweener;
    public bool IsEnabled = true;
    public bool IsPressed
    {
        get
        {
            // Compares Y, not Z, and only within float tolerance, so it turns true when the press
            // tween ends.
            return Mathf.Approximately(transform.localPosition.y, Z_Pressd);
        }
    }

    public bool IsNotPressed
    {
        get
        {
            return Mathf.Approximately(transform.localPosition.y, Z_Normal);
        }
    }

    public bool IsOnceOK;

    bool isPressing;
    bool isReturning;
    public void Press(bool isPress)
    {
        if (!IsEnabled) return;

        if (isPress)
        {
            isReturning = false;

            if (!isPressing)
            {
                isPressing = true;
                SoundManager.PlaySound(17, 1);
                // Kill(false) stops the running tween where it is, so the new one starts from the
                // current height.
                tweener.Kill(false);
                tweener = transform
                .DOLocalMoveY(Z_Pressd, duration)
                .SetEase(Ease.InOutQuad)
                .OnComplete(OnPressed);

            }
        }
        else
        {
            isPressing = false;

            if (!isReturning)
            {
                isReturning = true;
                tweener.Kill(false);
                tweener = transform
                .DOLocalMoveY(Z_Normal, duration)
                .SetEase(Ease.InOutQuad);


            }
        }
    }

    void OnPressed()
    {
        if (IsPressed)
        {
            SoundManager.PlaySound(18, 1);
            StartCoroutine(_OnPressed());
        }
    }
    IEnumerator _OnPressed()
    {
        yield return new WaitForSeconds(0.5f);
        unityEvent.Invoke();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (IsPressed) return;

        if (IsAvailable(other))
        {
            Press(true);
        }

    }

    private void OnTriggerExit(Collider other)
    {
        if (IsNotPressed) return;

        // With IsOnceOK set, leaving does not raise the plate, so it stays down.
        if (IsAvailable(other) && !IsOnceOK)
        {
            Press(false);
        }
    }

    bool IsAvailable(Collider other)
    {
        if (keyType == SwitchKeyType.General)
        {
            return true;
        }
        else
        {
            var item = other.GetComponent<SwitchKey>();
            return item && this.keyType == item.KeyType;
        }

    }

    public void AlreadyPressed()
    {
        // Snaps straight down with no tween, sound or event, for switches restored as already
        // pressed.
        this.transform.SetLocalPositionY(Z_Pressd);
    }
}
