using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

/// <summary>
/// The game's languages for I2 Localization. The index in LanguageList is the one saved in
/// Settings.Language (see Settings.Init), so the order must not change.
/// </summary>
public static class LanguageUtility
{
    public static readonly List<string> LanguageList = new List<string>
    {
        "Japanese",
        "English",
        "Korean",
        "Chinese (Simplified)",
        "Chinese (Traditional)",
        "Italian",
        "French",
        "German",
        "Russian",
        "Portuguese",
        "Spanish",
    };

    /// <summary>
    /// Sets the language at index in LanguageList; an index outside the list is ignored.
    /// </summary>
    public static void SetLanguage(int index)
    {
        if (index < 0 || index >= LanguageList.Count)
        {
            Debug.LogWarning("LanguageUtility: no language " + index);
            return;
        }

        SetLanguage(LanguageList[index]);
    }

    /// <summary>
    /// Sets the I2 language by name; a name I2 does not have leaves the language as it is.
    /// </summary>
    public static void SetLanguage(string language)
    {
        if (LocalizationManager.HasLanguage(language, true, true))
        {
            LocalizationManager.CurrentLanguage = language;
        }
    }
}
