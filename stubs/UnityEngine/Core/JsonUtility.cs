// Stand-in for UnityEngine.JsonUtility (no engine here): Unity's rules (public and [SerializeField] fields, base classes included, no properties, enums as numbers, Unity objects as {"instanceID":N}).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var t = obj.GetType();
            if (t.IsPrimitive || obj is string || t.IsEnum || SerializationRules.ElementType(t) != null) return "{}";
            var tok = JsonIO.WriteObject(obj, 0);
            return tok.ToString(prettyPrint ? Formatting.Indented : Formatting.None);
        }

        public static object FromJson(string json, Type type)
        {
            if (type == null) throw new ArgumentNullException(nameof(type));
            if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            // An empty json string gives null here, whereas Unity throws an ArgumentException for
            // an empty document.
            if (string.IsNullOrEmpty(json)) return null;
            var obj = Activator.CreateInstance(type, true);
            obj = JsonIO.Populate(obj, JsonIO.Parse(json), null);
            SerializedFields.FillData(obj);
            return obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null) throw new ArgumentNullException(nameof(objectToOverwrite));
            if (string.IsNullOrEmpty(json)) return;
            JsonIO.Populate(objectToOverwrite, JsonIO.Parse(json), null);
        }
    }

    // Resolves a Unity-object reference written in JSON ({"instanceID":N}, and for Resources data {"asset":...}/{"ref":...}).
    internal interface IObjectRefResolver { Object Resolve(JObject token, Type fieldType); }

    internal static class JsonIO
    {
        internal static JObject Parse(string json)
        {
            var tok = JToken.Parse(json);
            if (tok is JObject o) return o;
            throw new ArgumentException("JSON parse error: the JSON is not an object.");
        }

        // ---- writing ----
        internal static JObject WriteObject(object obj, int depth)
        {
            var o = new JObject();
            foreach (var f in SerializationRules.FieldsOf(obj.GetType(), false))
                o[f.Name] = Write(f.GetValue(obj), f.FieldType, depth + 1);
            return o;
        }

        static JToken Write(object v, Type declared, int depth)
        {
            if (typeof(Object).IsAssignableFrom(declared))
            {
                var uo = v as Object;
                return new JObject { ["instanceID"] = uo == null ? 0 : uo.GetInstanceID() };
            }
            if (declared == typeof(string)) return new JValue((string)v ?? "");
            if (declared.IsEnum) return new JValue(Convert.ToInt64(v, CultureInfo.InvariantCulture));
            if (declared == typeof(char)) return new JValue((int)(char)v);
            if (declared.IsPrimitive) return new JValue(v);
            var et = SerializationRules.ElementType(declared);
            if (et != null)
            {
                var a = new JArray();
                if (v != null) foreach (var e in (IEnumerable)v) a.Add(Write(e, et, depth + 1));
                return a;
            }
            if (depth > 10) return new JObject();
            if (v == null)
            {
                try { v = Activator.CreateInstance(declared, true); }
                catch (Exception) { return new JObject(); }
            }
            return WriteObject(v, depth);
        }

        // ---- reading ----
        // Sets target's fields from data (fields absent from data keep their values); returns target (boxed for structs).
        internal static object Populate(object target, JObject data, IObjectRefResolver resolver)
        {
            var type = target.GetType();
            bool engine = SerializationRules.IsEngineType(type);
            var fields = SerializationRules.FieldsOf(type, false);
            foreach (var prop in data.Properties())
            {
                var f = FindField(fields, prop.Name);
                if (f == null && engine)
                    f = FindField(SerializationRules.FieldsOf(type, true), prop.Name) ?? FindField(SerializationRules.FieldsOf(type, true), "m_" + prop.Name);
                if (f != null)
                {
                    f.SetValue(target, Read(prop.Value, f.FieldType, f.GetValue(target), resolver));
                    if (prop.Value.Type == JTokenType.Null && typeof(Object).IsAssignableFrom(f.FieldType)) SerializedFields.DataNulls.GetOrCreateValue(target).Add(f.Name);
                    continue;
                }
                if (engine)
                {
                    var p = type.GetProperty(prop.Name, BindingFlags.Instance | BindingFlags.Public);
                    if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0)
                    {
                        object cur = p.CanRead ? SafeGet(p, target) : null;
                        p.SetValue(target, Read(prop.Value, p.PropertyType, cur, resolver));
                    }
                }
            }
            return target;
        }

        static object SafeGet(PropertyInfo p, object target) { try { return p.GetValue(target); } catch (Exception) { return null; } }

        static FieldInfo FindField(FieldInfo[] fields, string name)
        {
            foreach (var f in fields) if (f.Name == name) return f;
            foreach (var f in fields)
                foreach (Serialization.FormerlySerializedAsAttribute a in f.GetCustomAttributes(typeof(Serialization.FormerlySerializedAsAttribute), false))
                    if (a.oldName == name) return f;
            return null;
        }

        internal static object Read(JToken tok, Type type, object existing, IObjectRefResolver resolver)
        {
            if (tok == null || tok.Type == JTokenType.Null || tok.Type == JTokenType.Undefined)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (tok is JObject jo)
                {
                    if (resolver != null) return resolver.Resolve(jo, type);
                    var id = jo["instanceID"];
                    if (id != null) { var o = Object.FindByInstanceID((int)id); return o != null && type.IsInstanceOfType(o) ? o : null; }
                }
                return null;
            }
            if (type == typeof(string)) return tok.Type == JTokenType.String ? (string)tok : tok.ToString(Formatting.None);
            if (type.IsEnum)
            {
                if (tok.Type == JTokenType.String)
                {
                    var s = (string)tok;
                    return long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? Enum.ToObject(type, n) : Enum.Parse(type, s, true);
                }
                return Enum.ToObject(type, Convert.ToInt64(((JValue)tok).Value, CultureInfo.InvariantCulture));
            }
            if (type == typeof(bool))
            {
                if (tok.Type == JTokenType.Boolean) return (bool)tok;
                if (tok.Type == JTokenType.String) return bool.Parse((string)tok);
                return Convert.ToDouble(((JValue)tok).Value, CultureInfo.InvariantCulture) != 0;
            }
            if (type == typeof(char))
            {
                if (tok.Type == JTokenType.String) { var s = (string)tok; return s.Length > 0 ? s[0] : '\0'; }
                return (char)Convert.ToInt32(((JValue)tok).Value, CultureInfo.InvariantCulture);
            }
            if (type.IsPrimitive) return Convert.ChangeType(((JValue)tok).Value, type, CultureInfo.InvariantCulture);
            var et = SerializationRules.ElementType(type);
            if (et != null)
            {
                var arr = tok as JArray ?? new JArray();
                var items = new List<object>();
                foreach (var e in arr) items.Add(Read(e, et, null, resolver));
                if (type.IsArray)
                {
                    var a = Array.CreateInstance(et, items.Count);
                    for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                    return a;
                }
                var l = (IList)Activator.CreateInstance(type);
                foreach (var it in items) l.Add(it);
                return l;
            }
            if (!(tok is JObject obj)) return existing;
            // existing (a field's current value; for a struct, already a boxed copy) is filled in place
            // Unity's serializer also makes [Serializable] classes that have no parameterless constructor (without running one)
            object target = existing ?? (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type));
            return Populate(target, obj, resolver);
        }
    }
}
