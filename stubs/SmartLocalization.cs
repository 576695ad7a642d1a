// Replacement for Smart Localization: the languages and their keys are read from the language data
// files that ship beside the game (Localization/Language.txt for the default language and
// Localization/Language.<code>.txt for each other one). A file's first line is
// "<code>|<English name>|<native name>", each further line "key=value".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        public string languageCode, englishName, nativeName;
        public override string ToString() { return englishName + " (" + languageCode + ")"; }
    }

    public delegate void ChangeLanguageEventHandler(LanguageManager languageManager);

    public class LanguageManager : MonoBehaviour
    {
        static LanguageManager instance;
        List<SmartCultureInfo> cultures = new List<SmartCultureInfo>();
        Dictionary<string, string> files = new Dictionary<string, string>();
        Dictionary<string, string> values = new Dictionary<string, string>();
        public event ChangeLanguageEventHandler OnChangeLanguage;

        public static bool HasInstance { get { return instance != null && !instance.destroyed; } }

        public static LanguageManager Instance
        {
            get
            {
                if (HasInstance) return instance;
                Hidden.Get(ref instance).Load();
                return instance;
            }
        }

        void Load()
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Localization");
            foreach (var file in Directory.GetFiles(folder, "Language*.txt").OrderBy(f => f))
            {
                var head = File.ReadLines(file).First().Split('|');
                var culture = new SmartCultureInfo { languageCode = head[0], englishName = head[1], nativeName = head[2] };
                cultures.Add(culture);
                files[culture.languageCode] = file;
                if (Path.GetFileName(file) == "Language.txt") Read(culture);
            }
        }

        void Read(SmartCultureInfo culture)
        {
            values = File.ReadLines(files[culture.languageCode]).Skip(1).Where(l => l.Contains('='))
                .ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
        }

        public int NumberOfSupportedLanguages { get { return cultures.Count; } }
        public List<SmartCultureInfo> GetSupportedLanguages() { return cultures.ToList(); }

        /// <summary>The language of Application.systemLanguage when there is data for it, else null.</summary>
        public SmartCultureInfo GetDeviceCultureIfSupported()
        {
            var device = Application.systemLanguage.ToString();
            return cultures.FirstOrDefault(c => c.englishName == device);
        }

        public void ChangeLanguage(SmartCultureInfo cultureInfo) { ChangeLanguage(cultureInfo.languageCode); }

        public void ChangeLanguage(string languageCode)
        {
            var culture = cultures.FirstOrDefault(c => c.languageCode == languageCode);
            if (culture == null) { Debug.LogError("SmartLocalization: no language '" + languageCode + "'"); return; }
            Read(culture);
            Debug.Log("SmartLocalization: language changed to " + culture);
            if (OnChangeLanguage != null) OnChangeLanguage(this);
        }

        public List<string> GetAllKeys() { return values.Keys.ToList(); }

        public Font GetFont(string key)
        {
            return values.TryGetValue(key, out var name) ? new Font(name) : null;
        }
    }
}
