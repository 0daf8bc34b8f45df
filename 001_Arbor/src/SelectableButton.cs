/*
 * UI button driven by pointer hover and by SelectableButtonManager. Hovering tells the manager to
 * switch the selection to this button and records that the pointer is inside. Select and Deselect
 * turn the highlight mark on and off, and Select also gives focus to the Button. UpdateInput plays
 * the confirm sound and fires ChoosedEvent when the OK input comes in.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 選べるSelectableButton。
/// </summary>
public class SelectableButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    ///  カーソルが乗っているときに表示されるあれ。
    /// </summary>
    [SerializeField]
    private GameObject selectedMark = default;
    [SerializeField]
    private UnityEvent ChoosedEvent = default;

    // カーソルが乗っているか。
    public bool IsPointerIn = false;

    // カーソルを移動する際に呼ばれる場所。
    public int nextLeft = default;
    public int nextRight = default;

    // ゲームパッド使用時
    public int nextUp = -1;
    /// <summary>
    /// Defaults are -1 for up and 1 for down, with 0 for left and right.
    /// </summary>
    public int nextDown = 1;


    private Button _button;

    private Button button
    {
        get
        {
            if (!_button)
            {
                _button = GetComponent<Button>();
                // With no Button attached, this returns null and tries GetComponent again on the
                // next access.
                if (!_button) return null;
                Navigation nv = _button.navigation;
                // Unity's built-in navigation is switched off, so its own keyboard and gamepad
                // navigation does not move the focus away from this button.
                nv.mode = Navigation.Mode.None;
                _button.navigation = nv;
            }
            return _button;
        }
    }

    /// <summary>
    /// カーソルが乗った時
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        // The manager is told first, so it can change the selection before IsPointerIn is set.
        SelectableButtonManager.Instance.Change(this);
        IsPointerIn = true;
    }

    /// <summary>
    /// カーソルがボタンから離れた時
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        IsPointerIn = false;
    }

    /// <summary>
    /// 選択状態にする。
    /// </summary>
    public void Select()
    {
        if (selectedMark) selectedMark.SetActive(true);
        // Select also makes the Button the selected object in Unity's event system.
        if (button) button.Select();
    }

    /// <summary>
    /// 選択状態を解除する。
    /// </summary>
    public void Deselect()
    {
        if (selectedMark) selectedMark.SetActive(false);
    }

    public virtual void UpdateInput()
    {
        // IsPointerIn is passed to the OK check, so a pointer click only counts while the pointer
        // is over this button.
        if (InputUtility.GetButtonDown_OK(IsPointerIn))
        {
            // 決定音
            SoundManager.PlaySound(0);
            ChoosedEvent.Invoke();
        }
    }
}
