// Stand-in for I2 Localization's LocalizationManager: the language list and the current language.
using System;
using System.Collections.Generic;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        // The languages the game names (Settings.Init order).
        static readonly List<string> Languages = new List<string>
        {
            "Japanese", "English", "Korean", "Chinese (Simplified)", "Chinese (Traditional)",
            "Italian", "French", "German", "Russian", "Portuguese", "Spanish",
        };

        static string currentLanguage;

        // Defaults to the first language of the list.
        public static string CurrentLanguage
        {
            get { return currentLanguage ?? (Languages.Count > 0 ? Languages[0] : string.Empty); }
            set { if (!string.IsNullOrEmpty(value)) currentLanguage = value; }
        }

        public static List<string> GetAllLanguages()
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

        // Back to the default language.
        public static void Reset()
        {
            currentLanguage = null;
        }

        static string BaseName(string language)
        {
            int i = language.IndexOf(" (", StringComparison.Ordinal);
            return i < 0 ? language : language.Substring(0, i);
        }
    }
}
