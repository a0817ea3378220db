using UnityEngine;

namespace AutoLocalization
{
    /// <summary>
    /// Translates into the language saved under "LanguageIndex" (English, 3, when none is saved).
    /// </summary>
    public static class Utilities
    {
        static Languages SavedLanguage
        {
            get { return (Languages)PlayerPrefs.GetInt("LanguageIndex", 3); }
        }

        public static string ConvertGen1(string text)
        {
            return LanguageManager.instance.GetMeaning(text, SavedLanguage);
        }

        public static string Convert(this string text)
        {
            return LanguageManager.instance.GetMeaningGen2(text, SavedLanguage);
        }
    }
}
