// Stand-in for SmartLocalization's LanguageManager: one flat JSON file of key → text per language in Resources/Localization/<code>.json.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace SmartLocalization
{
    /// <summary>
    /// Texts are read from flat JSON files on disk under the program's base directory. The language
    /// list is whatever files exist there, named from .NET culture data, or by the bare code when
    /// .NET knows no such culture.
    /// </summary>
    public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

    public class SmartCultureInfo
    {
        public string languageCode;
        public string englishName;
        public string nativeName;

        public SmartCultureInfo(string languageCode, string englishName, string nativeName)
        {
            this.languageCode = languageCode;
            this.englishName = englishName;
            this.nativeName = nativeName;
        }
    }

    public class LanguageManager : MonoBehaviour
    {
        private static LanguageManager instance;
        private Dictionary<string, string> texts = new Dictionary<string, string>();

        public event ChangeLanguageEventHandler OnChangeLanguage;

        // Made on first use and kept across levels; it starts in English.
        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("LanguageManager");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<LanguageManager>();
                    instance.ChangeLanguage("en");
                }
                return instance;
            }
        }

        private static readonly JsonSerializerOptions ReadOptions =
            new JsonSerializerOptions { ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };

        private static string Folder
        {
            get { return Path.Combine(System.AppContext.BaseDirectory, "Resources", "Localization"); }
        }

        public List<SmartCultureInfo> GetSupportedLanguages()
        {
            var list = new List<SmartCultureInfo>();
            if (!Directory.Exists(Folder)) return list;
            var files = Directory.GetFiles(Folder, "*.json");
            System.Array.Sort(files, System.StringComparer.Ordinal);
            foreach (var file in files)
            {
                string code = Path.GetFileNameWithoutExtension(file);
                string english = code, native = code;
                try
                {
                    var culture = CultureInfo.GetCultureInfo(code);
                    english = culture.EnglishName;
                    native = culture.NativeName;
                }
                catch (CultureNotFoundException) { }
                list.Add(new SmartCultureInfo(code, english, native));
            }
            return list;
        }

        // An unsupported code is reported and changes nothing.
        public void ChangeLanguage(string languageCode)
        {
            string file = Path.Combine(Folder, languageCode + ".json");
            if (!File.Exists(file))
            {
                Debug.LogError("LanguageManager: language not supported: " + languageCode);
                return;
            }
            texts = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file), ReadOptions);
            if (OnChangeLanguage != null) OnChangeLanguage(this);
        }

        // Null when the key has no text in the current language.
        public string GetTextValue(string key)
        {
            string text;
            return key != null && texts.TryGetValue(key, out text) ? text : null;
        }
    }
}
