/*
 * Shows or hides a group of selectable buttons through a CanvasGroup and registers the buttons
 * with SelectableButtonManager while open. SetActive(true) activates the object, makes the group
 * visible and interactive, and then registers the buttons. SetActive(false) reverses each step and
 * unregisters them, and disabling the object unregisters them as well.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class SelectableButtonParent : MonoBehaviour
{
    CanvasGroup _CanvasGroup;
    private CanvasGroup CanvasGroup
    {
        get
        {
            // Fetches the component on first use and caches it; RequireComponent guarantees it
            // exists.
            if (!_CanvasGroup) { _CanvasGroup = GetComponent<CanvasGroup>(); }
            return _CanvasGroup;
        }
    }

    [SerializeField]
    List<SelectableButton> SelectableButtonList = new List<SelectableButton>();

    [SerializeField]
    bool acitvateWhenStart;

    /// <summary>
    /// Open state is read from alpha alone, so only an alpha of exactly 1 counts as open.
    /// </summary>
    public bool IsOpen => CanvasGroup.alpha == 1;

    void OnEnable()
    {
    }

    void OnDisable()
    {
        ClearButtons();
    }

    /// <summary>
    /// 選択肢ボタンをアクティブに切り替えるメソッド
    /// </summary>
    public void SetActive(bool active)
    {
        if (active) { Open(); }
        else { Close(); }
    }

    void Open()
    {
        CanvasGroup.gameObject.SetActive(true);
        CanvasGroup.alpha = 1;
        CanvasGroup.interactable = true;
        CanvasGroup.blocksRaycasts = true;
        Setup();
    }

    void Close()
    {
        CanvasGroup.gameObject.SetActive(false);
        CanvasGroup.alpha = 0;
        CanvasGroup.interactable = false;
        CanvasGroup.blocksRaycasts = false;
        ClearButtons();
    }

    /// <summary>
    /// 選択肢ボタンのセット
    /// </summary>
    void Setup()
    {
        // An empty list is filled once from the child buttons; a list filled in the Inspector is
        // used as it is.
        if (SelectableButtonList.Count == 0)
        {
            foreach (SelectableButton button in transform.GetComponentsInChildren<SelectableButton>())
            {
                SelectableButtonList.Add(button);
            }
        }
        
        SelectableButtonManager.SetupButton(SelectableButtonList);
    }

    void ClearButtons()
    {
        SelectableButtonManager.RemoveButtons(SelectableButtonList);
    }
}
