/*
 * Shows a language-selection panel only on the first launch, and otherwise starts the title
 * directly.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ローカライズ
/// </summary>
public class LocalizeEnglish : MonoBehaviour
{
    /// <summary>
    /// 言語設定ドロップダウン
    /// </summary>
    [SerializeField]
    private DDropDown dropdown = default;

    /// <summary>
    /// 言語設定パネル
    /// </summary>
    [SerializeField]
    private GameObject languagePanel = default;

    private void Start()
    {
        // 言語設定を既に行っていたら。
        if (SaveDataManager.Instance.Load(SaveKeyUtility.FirstLocalize, false))
        {
            languagePanel.SetActive(false);
            TitleManager.Instance.StartTitle();
        }
        else
        {
            // The first-launch flag is saved before any choice is made, so the panel is not shown
            // again even if no language is picked.
            SaveDataManager.Instance.Save(SaveKeyUtility.FirstLocalize, true);
            languagePanel.SetActive(true);

            // Applies the stored language right away, so the panel opens already set to it.
            int index = SettingsManager.DSettings.Language;
            print($"言語index ; {index}");
            SetLanguage(index);
            if (dropdown) dropdown.SetValue(index);
        }
    }

    /// <summary>
    /// 言語設定をセットする。
    /// </summary>
    public void SetLanguage(int index)
    {
        dropdown.SetValue(index);
        // The index must be a valid position in LanguageList, because it is used both here and for
        // the log message.
        LanguageUtility.SetLanguage(LanguageUtility.LanguageList[index]);
        print($"{LanguageUtility.LanguageList[index]}に設定");

        // タイトルから言語を変更できるようにするため、言語設定パネルを開かれた時に保存し直すのではない。ボタンを押されたら保存しなおす。
        SettingsManager.DSettings.Language = index;
        // Saved on every call, because the language can also be changed later from the title.
        SettingsManager.Save();
    }
}
