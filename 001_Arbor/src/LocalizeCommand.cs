/*
 * Debug key shortcuts that fire inspector-wired events to switch the language: key 1 fires the
 * English event and key 2 fires the Japanese one.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// L 言語切り替えのコマンド。
/// </summary>
public class LocalizeCommand : UpdateFromEx
{
    [SerializeField]
    private UnityEvent Localize_English = default;
    [SerializeField]
    private UnityEvent Localize_Japanese = default;

    /// <summary>
    /// 毎フレーム
    /// </summary>
    public override void UpdateMe()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            Localize_English.Invoke();
        }
        // Both checks run on every call, so if both keys go down in the same frame, English is
        // applied first and Japanese after it.
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            Localize_Japanese.Invoke();
        }
    }
}
