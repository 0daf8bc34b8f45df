// Stand-in for I2 Localization's LocalizationManager: the language list, the current language and its change event.
using System;
using System.Collections.Generic;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        // The languages the game names (Settings.Init order); the host may replace the list.
        public static List<string> Languages = new List<string>
        {
            "Japanese", "English", "Korean", "Chinese (Simplified)", "Chinese (Traditional)",
            "Italian", "French", "German", "Russian", "Portuguese", "Spanish",
        };

        static string currentLanguage;

        // Raised after the current language changes.
        public static event Action OnLocalizeEvent;

        // Defaults to the first language of the list.
        public static string CurrentLanguage
        {
            get { return currentLanguage ?? (Languages.Count > 0 ? Languages[0] : string.Empty); }
            set
            {
                if (string.IsNullOrEmpty(value) || value == CurrentLanguage) return;
                currentLanguage = value;
                OnLocalizeEvent?.Invoke();
            }
        }

        public static List<string> GetAllLanguages(bool SkipDisabled = true)
        {
            return new List<string>(Languages);
        }

        // With allowDiscartingRegion, "Chinese" matches "Chinese (Simplified)" and the other way round.
        public static bool HasLanguage(string language, bool allowDiscartingRegion = true, bool initialize = true)
        {
            if (string.IsNullOrEmpty(language)) return false;
            foreach (var l in Languages)
            {
                if (string.Equals(l, language, StringComparison.OrdinalIgnoreCase)) return true;
                if (allowDiscartingRegion && string.Equals(BaseName(l), BaseName(language), StringComparison.OrdinalIgnoreCase)) return true;
            }
            return false;
        }

        // No translation tables: a term translates to itself.
        public static string GetTermTranslation(string term)
        {
            return term;
        }

        // Back to the default list and language, with no listeners.
        public static void Reset()
        {
            currentLanguage = null;
            OnLocalizeEvent = null;
        }

        static string BaseName(string language)
        {
            int i = language.IndexOf(" (", StringComparison.Ordinal);
            return i < 0 ? language : language.Substring(0, i);
        }
    }
}
