using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 選べるGameObjectをグループ管理するクラス。
/// 有効になったら子オブジェクトを探して登録を行う。
/// リストは使い回しても問題ない仕様になっているらしい。たぶん。クリアでリストも空にするので動くと思う。
/// </summary>
public class SelectableButtonGroup : MonoBehaviour
{
    /// <summary>
    /// ゲームオブジェクトをアクティヴにした時にシーン開始時に実行されて欲しかったら。
    /// </summary>
    [SerializeField]
    private bool acitvateWhenStart = false;
    /// <summary>
    /// Tracks Open and Close; disabling the object also clears it.
    /// </summary>
    private bool isOpen = false;

    /// <summary>
    /// セレクタブルボタンのリスト。ボタンのリストは再利用する為にここで管理する。
    /// </summary>
    [SerializeField]
    private List<SelectableButton> SelectableButtonList = new List<SelectableButton>();

    public bool IsOpen { get { return isOpen; } }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
        // A group that never registered its buttons leaves the manager and the open group alone.
        if (isOpen == false) return;
        isOpen = false;
        // Buttons are removed from the manager whenever this open object is disabled.
        ClearButtons();
    }

    /// <summary>
    /// 非/有効にする。
    /// </summary>
    public void SetActive(bool flag)
    {
        if (flag)
            Open();
        else
            Close();
    }

    /// <summary>
    /// 有効にする。
    /// </summary>
    private void Open()
    {
        Setup();
        isOpen = true;
    }

    /// <summary>
    /// 非有効にする。
    /// </summary>
    private void Close()
    {
        if (isOpen == false) return;
        ClearButtons();
        isOpen = false;
    }

    private void Setup()
    {
        // もしリストが空だったらリストを登録を行う。
        if (SelectableButtonList.Count == 0)
        {
            // Fills from children only when the list is empty, so a hand-set list is kept.
            foreach (SelectableButton item in this.transform.GetComponentsInChildren<SelectableButton>())
            {
                SelectableButtonList.Add(item);
            }
        }

        // リストを登録。
        SelectableButtonManager.SetupButton(SelectableButtonList);
    }

    private void ClearButtons()
    {
        // The list is kept so the next Open reuses it without another search.
        SelectableButtonManager.RemoveButtons(SelectableButtonList);
    }
}
