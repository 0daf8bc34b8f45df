/*
 * Opens and closes the pause menu held by UIManager. Opening also closes the enemy editor panel.
 * Each change is forwarded to SpaceManager when one exists, and the time scale is set to zero or
 * one to stop or resume play.
 */
using UnityEngine;
using DG.Tweening;

public class MenuManager : SingletonMonoBehaviour<MenuManager>
{
    // SingletonSerializedMonoBehaviour<UIManager>.Instanceのやつ使う

    /// <summary>
    /// メニュー開いてればオープンとする
    /// </summary>
    public static bool IsOpen
    {
        get { return MenuManager.Instance ? UIManager.Instance.MenuParent.IsOpen :  false; }
    }

    public void DoMenu()
    {
        // Toggles from the current open state.
        DoMenu(!IsOpen);
    }

    public void DoMenu(bool open)
    {
        if (open && EnemyEditorManager.Instance)
        {
            EnemyEditorManager.Instance.PanelClose();
        }

        if(SpaceManager.Instance)
        {
            SpaceManager.Instance.DoMenu(open);
        }

        UIManager.Instance.MenuParent.SetActive(open);

        if (open)
        {
            TimeScaleManager.ToZero();
        }
        else
        {
            TimeScaleManager.ToOne();
        }
    }
}
