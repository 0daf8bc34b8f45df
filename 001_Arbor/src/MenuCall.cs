/*
 * Opens or closes the menu one frame after the request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// メニューを開くための物。
/// </summary>
public class MenuCall : MonoBehaviour
{
    public void DoMenu(bool open)
    {
        // The call is delayed through a coroutine, so it needs this component to be active and
        // enabled.
        StartCoroutine(WaitAndDoMenu(open));
    }
    private IEnumerator WaitAndDoMenu(bool open)
    {
        // 点灯することを確実にするための１フレ待つ。
        yield return null;

        // Both menu managers are called when both exist. If neither exists, the request does
        // nothing.
        if (MenuManager.Instance) MenuManager.Instance.DoMenu(open);
        if (MenuManagerWithoutUIManager.Instance) MenuManagerWithoutUIManager.Instance.DoMenu(open);
    }
}
