// GameDataEditor runtime — working replacement for the Game Data Editor runtime (written from the callers):
// GDEDataManager.DataDictionary holds the game data file (Resources "gde_data", JSON) as key -> fields;
// DictionaryExtensions.TryGetCustom gives the typed entry for a key, the same object until the next Init.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        static Dictionary<string, object> data;
        internal static readonly Dictionary<string, object> Cache = new Dictionary<string, object>();

        public static Dictionary<string, object> DataDictionary { get { if (data == null) Init(); return data; } }

        public static void Init(string json = null)
        {
            json ??= Resources.Load<TextAsset>("gde_data").text;
            using var doc = JsonDocument.Parse(json);
            data = (Dictionary<string, object>)Read(doc.RootElement);
            Cache.Clear();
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
            if (key == null || !dict.TryGetValue(key, out var raw)) return null;
            var obj = Activator.CreateInstance(type);
            GDEDataManager.Cache[key] = obj;
            var fields = (Dictionary<string, object>)raw;
            foreach (var p in type.GetProperties().Where(p => p.CanWrite))
                if (p.Name == "Key") p.SetValue(obj, key);
                else if (fields.TryGetValue(p.Name, out var v)) p.SetValue(obj, Convert(dict, p.PropertyType, v));
            foreach (var f in type.GetFields())
                if (fields.TryGetValue(f.Name, out var v)) f.SetValue(obj, Convert(dict, f.FieldType, v));
            return obj;
        }

        static object Convert(Dictionary<string, object> dict, Type t, object v)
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
}
