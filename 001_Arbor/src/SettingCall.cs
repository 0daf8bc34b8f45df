/*
 * UI hooks that forward to the SettingsGUIManager singleton and do nothing when it is absent;
 * opening or closing settings is delayed by one frame through a coroutine on this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingCall : MonoBehaviour
{
    public void DoSettings(bool open)
    {
        if (!SettingsGUIManager.Instance) return;

        StartCoroutine(WaitAndDoSetting(open));
    }

    IEnumerator WaitAndDoSetting(bool open)
    {
        // Coroutines stop when this object is disabled, so the deferred call is lost if that
        // happens before the next frame.
        yield return null;
        SettingsGUIManager.Instance.DoSettings(open);
    }

    public void ChangeSettings()
    {
        if (!SettingsGUIManager.Instance) return;

        SettingsGUIManager.Instance.ChangeSettings(true);
    }
    public void ChangeSettings_Back()
    {
        if (!SettingsGUIManager.Instance) return;

        SettingsGUIManager.Instance.ChangeSettings(false);
    }


}
