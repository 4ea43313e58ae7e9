using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace UnityUi.Localization
{
    /// <summary>
    /// Texts per language and key, loaded on first use from the Resources text asset "Localization":
    /// a JSON object with one object of key-text pairs per language, e.g.
    /// {"English": {"OK": "Ok"}, "Russian": {"OK": "Ок"}}. Languages are named as
    /// Application.systemLanguage names them, plus the regional names LocalizationInitializer picks.
    /// </summary>
    public static class Localization
    {
        private const string AssetPath = "Localization";
        private const string DefaultLanguage = "English";

        private static Dictionary<string, Dictionary<string, string>> _texts;
        private static string[] _knownLanguages;
        private static string _language;

        /// <summary>
        /// The languages of the data, in its order.
        /// </summary>
        public static string[] knownLanguages
        {
            get
            {
                Load();
                return _knownLanguages;
            }
        }

        /// <summary>
        /// English (or the first known language) until set; a language the data does not have is
        /// refused with a warning.
        /// </summary>
        public static string language
        {
            get
            {
                Load();
                return _language;
            }
            set
            {
                Load();

                if (!_texts.ContainsKey(value ?? string.Empty))
                {
                    Debug.LogWarningFormat("Unknown language {0}, staying with {1}", value, _language);
                    return;
                }

                _language = value;
            }
        }

        /// <summary>
        /// The text of key in the current language; a key without text answers the key itself.
        /// </summary>
        public static string Get(string key)
        {
            Load();

            Dictionary<string, string> texts;
            string text;

            if (key != null && _texts.TryGetValue(_language, out texts) && texts.TryGetValue(key, out text))
            {
                return text;
            }

            return key;
        }

        private static void Load()
        {
            if (_texts != null)
            {
                return;
            }

            _texts = new Dictionary<string, Dictionary<string, string>>();
            var asset = Resources.Load<TextAsset>(AssetPath);

            if (asset == null)
            {
                Debug.LogError("Localization data not found in Resources/" + AssetPath);
            }
            else
            {
                foreach (var language in JObject.Parse(asset.text).Properties())
                {
                    _texts[language.Name] = ((JObject)language.Value).Properties()
                        .ToDictionary(p => p.Name, p => (string)p.Value);
                }
            }

            _knownLanguages = _texts.Keys.ToArray();
            _language = _texts.ContainsKey(DefaultLanguage) ? DefaultLanguage : _knownLanguages.FirstOrDefault() ?? DefaultLanguage;
        }
    }
}
