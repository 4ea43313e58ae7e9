// Stand-in for UnityEngine.Application (no engine here): paths, platform, language, reachability; Quit() only raises EngineLoop.QuitRequested; OpenURL records the URL.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{

    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7, Danish = 8, Dutch = 9,
        English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15, Greek = 16, Hebrew = 17, Icelandic = 19,
        Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27,
        Portuguese = 28, Romanian = 29, Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35,
        Thai = 36, Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42, Hungarian = 18
    }

    public enum RuntimePlatform { Android = 11 }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        static string s_PersistentDataPath;

        // Stand-in: settable. Default: env UNITY_PERSISTENT_DATA_PATH, else <temp>/unity-standin/persistent. Created on read.
        public static string persistentDataPath
        {
            get
            {
                string p = s_PersistentDataPath;
                if (string.IsNullOrEmpty(p)) p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Path.GetTempPath(), "unity-standin", "persistent");
                Directory.CreateDirectory(p);
                return p;
            }
            set { s_PersistentDataPath = value; PlayerPrefs.Unload(); }
        }

        // The device is an Android phone.
        public static RuntimePlatform platform => RuntimePlatform.Android;
        /// <summary>
        /// In Unity these four properties are read-only and reflect the device, but here they can
        /// be set and start from the fixed values shown.
        /// </summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string identifier { get; set; } = "com.company.product";
        public static bool isFocused { get; set; } = true;

        // Stand-in API: every URL passed to OpenURL since the last EngineLoop.Reset().
        public static readonly List<string> OpenedUrls = new List<string>();

        public static void Quit() => Quit(0);
        /// <summary>
        /// The exitCode is ignored and nothing exits here, whereas Unity ends the player with that
        /// code.
        /// </summary>
        public static void Quit(int exitCode) => EngineLoop.QuitRequested = true;

        public static void OpenURL(string url) { OpenedUrls.Add(url); }

        internal static void ResetAll()
        {
            OpenedUrls.Clear();
            isFocused = true;
        }
    }
}
