// GameDataEditor runtime — working replacement for the Game Data Editor runtime (written from the callers):
// GDEDataManager.DataDictionary holds the game data file (Resources "gde_data", JSON) as key -> fields;
// DictionaryExtensions.TryGetCustom gives the typed entry for a key, the same object until the next Init.
// The entries read and write their fields through GDEField: each change is kept in PlayerPrefs at once
// (key: entry key + "_" + field name; an item reference by its entry key) and read back on the next start
// in place of the data file's value, which stays the default.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        static Dictionary<string, object> data;
        internal static readonly Dictionary<string, object> Cache = new Dictionary<string, object>();
        internal static readonly Dictionary<object, string> Keys = new Dictionary<object, string>();
        internal static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public static Dictionary<string, object> DataDictionary { get { if (data == null) Init(); return data; } }

        public static void Init(string json = null)
        {
            json ??= Resources.Load<TextAsset>("gde_data").text;
            using var doc = JsonDocument.Parse(json);
            data = (Dictionary<string, object>)Read(doc.RootElement);
            Cache.Clear();
            Keys.Clear();
            Values.Clear();
        }

        static object Read(JsonElement e) => e.ValueKind switch
        {
            JsonValueKind.Object => e.EnumerateObject().ToDictionary(p => p.Name, p => Read(p.Value)),
            JsonValueKind.Array => e.EnumerateArray().Select(Read).ToList(),
            JsonValueKind.Number => e.GetDouble(),
            JsonValueKind.String => e.GetString(),
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            _ => null
        };
    }

    public static class DictionaryExtensions
    {
        public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T value) where T : class, new()
        {
            value = (T)Get(dict, typeof(T), key);
            return value != null;
        }

        static object Get(Dictionary<string, object> dict, Type type, string key)
        {
            if (GDEDataManager.Cache.TryGetValue(key, out var made)) return made;
            if (key == null || !dict.ContainsKey(key)) return null;
            var obj = Activator.CreateInstance(type);
            GDEDataManager.Cache[key] = obj;
            GDEDataManager.Keys[obj] = key;
            type.GetProperty("Key")?.SetValue(obj, key);
            return obj;
        }

        internal static object Convert(Dictionary<string, object> dict, Type t, object v)
        {
            if (t.IsPrimitive) return System.Convert.ChangeType(v, t);
            if (t == typeof(string)) return v;
            var list = v as List<object>;
            if (t == typeof(Color)) return new Color(F(list[0]), F(list[1]), F(list[2]), list.Count > 3 ? F(list[3]) : 1f);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var e in list) l.Add(Convert(dict, t.GetGenericArguments()[0], e));
                return l;
            }
            return Get(dict, t, v as string);
        }

        static float F(object o) => System.Convert.ToSingle(o);
    }

    // A field of an entry: the value saved in PlayerPrefs, else the data file's.
    public static class GDEField
    {
        public static T Get<T>(object entry, string field)
        {
            string pref = GDEDataManager.Keys[entry] + "_" + field;
            if (!GDEDataManager.Values.TryGetValue(pref, out var value))
            {
                object raw = !PlayerPrefs.HasKey(pref) ? ((Dictionary<string, object>)GDEDataManager.DataDictionary[GDEDataManager.Keys[entry]]).GetValueOrDefault(field)
                    : typeof(T) == typeof(int) || typeof(T) == typeof(bool) ? PlayerPrefs.GetInt(pref)
                    : typeof(T) == typeof(float) ? PlayerPrefs.GetFloat(pref) : PlayerPrefs.GetString(pref);
                GDEDataManager.Values[pref] = value = DictionaryExtensions.Convert(GDEDataManager.DataDictionary, typeof(T), raw);
            }
            return (T)value;
        }

        public static void Set<T>(object entry, string field, T value)
        {
            string pref = GDEDataManager.Keys[entry] + "_" + field;
            GDEDataManager.Values[pref] = value;
            if (value is int || value is bool) PlayerPrefs.SetInt(pref, System.Convert.ToInt32(value));
            else if (value is float f) PlayerPrefs.SetFloat(pref, f);
            else PlayerPrefs.SetString(pref, value as string ?? GDEDataManager.Keys[value]);
        }
    }
}
