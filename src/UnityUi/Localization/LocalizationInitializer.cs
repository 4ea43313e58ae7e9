/*
 * Picks the UI language at startup and stores it in Localization.language. It starts from the name
 * of Unity's system language. On Android it then refines that name with the country and language
 * codes of the default java.util.Locale: Hindi or Malay when Unity reports Unknown, Filipino in
 * every case, and English for Portuguese outside Brazil. Chinese variants map to the simplified
 * name, and any result outside Localization.knownLanguages falls back to English.
 */
using System.Linq;
using UnityEngine;

namespace UnityUi.Localization
{
    public class LocalizationInitializer
    {
        /// <summary>
        /// Each locale helper queries Locale.getDefault afresh and matches the returned codes by
        /// exact string comparison.
        /// </summary>
        private bool IsBrazil()
        {
            AndroidJavaClass localeClass = new AndroidJavaClass("java.util.Locale");
            AndroidJavaObject localeInstance = localeClass.CallStatic<AndroidJavaObject>("getDefault");

            return localeInstance.Call<string>("getCountry") == "BR";
        }

        private bool IsHindi()
        {
            AndroidJavaClass localeClass = new AndroidJavaClass("java.util.Locale");
            AndroidJavaObject localeInstance = localeClass.CallStatic<AndroidJavaObject>("getDefault");

            return localeInstance.Call<string>("getCountry") == "IN" && localeInstance.Call<string>("getLanguage") == "hi";
        }

        private bool IsMalay()
        {
            AndroidJavaClass localeClass = new AndroidJavaClass("java.util.Locale");
            AndroidJavaObject localeInstance = localeClass.CallStatic<AndroidJavaObject>("getDefault");

            return localeInstance.Call<string>("getCountry") == "MY" && localeInstance.Call<string>("getLanguage") == "ms";
        }

        private bool NoSimplifiedChinese()
        {
            // Always false here, so both Chinese system languages resolve to Chinese (Simplified)
            // below.
            return false;
        }

        private bool IsFilipino()
        {
            AndroidJavaClass localeClass = new AndroidJavaClass("java.util.Locale");
            AndroidJavaObject localeInstance = localeClass.CallStatic<AndroidJavaObject>("getDefault");

            return localeInstance.Call<string>("getCountry") == "PH" && localeInstance.Call<string>("getLanguage") == "fil";
        }

        public void Init() 
        {
            // The enum name is used as the language key, so SystemLanguage.ChineseSimplified
            // becomes "ChineseSimplified".
            string lang = Application.systemLanguage.ToString();
            Debug.Log("Current system language is " + lang);
            bool isAndroid = Application.platform == RuntimePlatform.Android;

            if (isAndroid)
            {
                AndroidJavaClass localeClass = new AndroidJavaClass("java.util.Locale");
                AndroidJavaObject localeInstance = localeClass.CallStatic<AndroidJavaObject>("getDefault");

                Debug.Log("Country: " + localeInstance.Call<string>("getCountry"));
                Debug.Log("Language: " + localeInstance.Call<string>("getLanguage"));
            }

            // Only an Unknown system language is refined here, and Hindi is tested before Malay.
            // For example, Unknown with locale IN/hi gives "Hindi".
            if (isAndroid && lang == "Unknown")
            {
                if (IsHindi()) 
                {
                    lang = "Hindi";
                }
                else if (IsMalay())
                {
                    lang = "Malay";
                }
            }

            // Unlike the block above, this replaces any system language. For example, English with
            // locale PH/fil becomes "Filipino".
            if (isAndroid && IsFilipino())
            {
                lang = "Filipino";
            }

            if (lang == "Chinese" || lang == "ChineseSimplified") 
            {
                if (NoSimplifiedChinese())
                {
                    lang = "English";
                }
                else 
                {
                    lang = "Chinese (Simplified)";
                }
            }

            // overwrite to english
            if( lang == "Portuguese" && isAndroid && !IsBrazil()){
                // On Android, only Brazilian Portuguese is kept. Portuguese from any other country
                // falls to English.
                lang = "English";
            }

            // The exact-match check keeps the stored language within the known set, so a name such
            // as "Hindi" that the set lacks ends as "English".
            if (Localization.knownLanguages.Any(l => l == lang))
            {
                Localization.language = lang;
            }
            else
            {
                Localization.language = "English";
            }
        }
    }
}
