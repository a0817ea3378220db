using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace AutoLocalization
{
    /// <summary>
    /// Translates through the table in Resources/Localization.txt: one row a text, the English
    /// original first, then one tab-separated column a language, named in the header row.
    /// </summary>
    public class LanguageManager
    {
        static LanguageManager manager;
        readonly string[] header;
        readonly Dictionary<string, string[]> table = new Dictionary<string, string[]>();
        readonly Regex phrases;

        public static LanguageManager instance
        {
            get { return manager ?? (manager = new LanguageManager()); }
        }

        LanguageManager()
        {
            string[] lines = Resources.Load<TextAsset>("Localization").text.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0).ToArray();
            header = lines[0].Split('\t');
            foreach (string line in lines.Skip(1))
            {
                string[] row = line.Split('\t');
                table[row[0]] = row;
            }
            // Longest phrases first, each standing apart from the words around it.
            phrases = new Regex(@"(?<!\w)(" + string.Join("|", table.Keys.OrderByDescending(k => k.Length).Select(Regex.Escape)) + @")(?!\w)");
        }

        /// <summary>
        /// The whole text translated, or the text unchanged when the table does not hold it.
        /// </summary>
        public string GetMeaning(string text, Languages language)
        {
            int column = Array.IndexOf(header, language.ToString());
            return text != null && column > 0 && table.TryGetValue(text, out string[] row) && column < row.Length ? row[column] : text;
        }

        /// <summary>
        /// As GetMeaning; a text the table does not hold has the phrases of the table within it translated.
        /// </summary>
        public string GetMeaningGen2(string text, Languages language)
        {
            string whole = GetMeaning(text, language);
            if (whole != text || string.IsNullOrEmpty(text))
            {
                return whole;
            }
            return phrases.Replace(text, m => GetMeaning(m.Value, language));
        }
    }
}
