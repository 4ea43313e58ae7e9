// Stand-in for UnityEngine's Android Java bridge (no Java here): calls return default values, object-typed calls return new
// objects so chains run, but java.util.Locale.getDefault() answers its getCountry and getLanguage from the device's locale;
// Set/Get keep field values; every call is recorded in AndroidJavaObject.CallLog (stand-in API).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        // Stand-in API: (class name, method, arguments) of every Call/CallStatic since the last EngineLoop.Reset().
        public static readonly List<(string className, string method, object[] args)> CallLog = new List<(string, string, object[])>();

        static readonly Dictionary<string, Dictionary<string, object>> s_Statics = new Dictionary<string, Dictionary<string, object>>();
        readonly Dictionary<string, object> m_Fields = new Dictionary<string, object>();
        internal readonly string m_ClassName;

        // Stand-in API: the device's locale setting, settable; the host machine's culture, or en-US (as a new Android device)
        // where the host has only the invariant culture.
        public static CultureInfo DeviceLocale { get; set; } = CultureInfo.CurrentCulture.Name == "" ? new CultureInfo("en-US") : CultureInfo.CurrentCulture;

        public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }
        internal AndroidJavaObject(string className, bool _) { m_ClassName = className; }

        static object Default(Type t, string className)
        {
            if (t == typeof(AndroidJavaObject)) return new AndroidJavaObject(className + ".<result>", true);
            if (t == typeof(AndroidJavaClass)) return new AndroidJavaClass(className + ".<result>");
            return t.IsValueType ? Activator.CreateInstance(t) : null;
        }

        void Record(string method, object[] args) { lock (CallLog) CallLog.Add((m_ClassName, method, args ?? new object[0])); }

        public void Call(string methodName, params object[] args) => Record(methodName, args);
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { Record(methodName, args); return (ReturnType)(Locale(methodName) ?? Default(typeof(ReturnType), m_ClassName)); }

        // A Locale has no country when its culture names none (as Java's getCountry answers "").
        object Locale(string method) => m_ClassName != "java.util.Locale.<result>" ? null
            : method == "getLanguage" ? DeviceLocale.TwoLetterISOLanguageName
            : method == "getCountry" ? (DeviceLocale.IsNeutralCulture ? "" : new RegionInfo(DeviceLocale.Name).TwoLetterISORegionName) : null;

        public void CallStatic(string methodName, params object[] args) => Record(methodName, args);
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { Record(methodName, args); return (ReturnType)Default(typeof(ReturnType), m_ClassName); }

        public FieldType Get<FieldType>(string fieldName) => m_Fields.TryGetValue(fieldName, out var v) && v is FieldType f ? f : (FieldType)Default(typeof(FieldType), m_ClassName);

        Dictionary<string, object> Statics { get { lock (s_Statics) { if (!s_Statics.TryGetValue(m_ClassName, out var d)) s_Statics[m_ClassName] = d = new Dictionary<string, object>(); return d; } } }
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            var d = Statics;
            if (d.TryGetValue(fieldName, out var v) && v is FieldType f) return f;
            var r = (FieldType)Default(typeof(FieldType), m_ClassName);
            if (r is AndroidJavaObject) d[fieldName] = r;
            return r;
        }

        public void Dispose() { }

        internal static void ResetAll() { lock (CallLog) CallLog.Clear(); lock (s_Statics) s_Statics.Clear(); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }
    }

}
