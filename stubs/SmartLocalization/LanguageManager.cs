// Replacement for SmartLocalization's LanguageManager, written from the game's calls: Key=Text files in Resources/Localization.
using System;
using System.Collections.Generic;
using System.IO;

namespace SmartLocalization
{
    public class LanguageManager
    {
        static LanguageManager instance;
        public static LanguageManager Instance { get { return instance ?? (instance = new LanguageManager()); } }

        Dictionary<string, string> texts = new Dictionary<string, string>();

        LanguageManager() { ChangeLanguage("en"); }

        // An unknown code (no file) keeps the current language.
        public void ChangeLanguage(string code)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization", code + ".txt");
            if (!File.Exists(path)) return;
            var loaded = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(path))
            {
                int eq = line.IndexOf('=');
                if (eq > 0) loaded[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Replace("\\n", "\n");
            }
            texts = loaded;
        }

        public string GetTextValue(string key)
        {
            string text;
            return key != null && texts.TryGetValue(key, out text) ? text : null;
        }
    }
}
