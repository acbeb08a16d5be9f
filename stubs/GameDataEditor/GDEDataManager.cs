// Stand-in for the GameDataEditor asset's runtime: it loads the game data (a JSON TextAsset) into
// DataDictionary, key -> entry (field -> value, "_gdeSchema" naming the schema), and keeps the
// generated data classes' changed values in PlayerPrefs under "<entry key>_<field>".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        public static Dictionary<string, object> DataDictionary { get; private set; } = new Dictionary<string, object>();

        public static bool Init(string dataFileName)
        {
            TextAsset asset = Resources.Load<TextAsset>(dataFileName);
            if (asset == null)
            {
                Debug.Log("GDE: no data file " + dataFileName);
                return false;
            }
            using (JsonDocument doc = JsonDocument.Parse(asset.text))
                DataDictionary = (Dictionary<string, object>)Value(doc.RootElement);
            return true;
        }

        // Numbers become double, arrays List<object>, objects Dictionary<string, object>.
        static object Value(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Number: return e.GetDouble();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                case JsonValueKind.Array: return e.EnumerateArray().Select(Value).ToList();
                case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Value(p.Value));
                default: return null;
            }
        }

        public static bool GetAllDataKeysBySchema(string schema, out List<string> keys)
        {
            keys = DataDictionary.Where(p => p.Value is Dictionary<string, object> entry && entry.TryGetValue("_gdeSchema", out object s) && (s as string) == schema)
                .Select(p => p.Key).ToList();
            return keys.Count > 0;
        }

        public static bool Get(string key, out Dictionary<string, object> entry)
        {
            entry = key != null && DataDictionary.TryGetValue(key, out object value) ? value as Dictionary<string, object> : null;
            return entry != null;
        }

        /// <summary>
        /// A custom value is the entry itself (found under key) or the key of another entry; the
        /// result is a new T loaded from that entry and its saved data.
        /// </summary>
        public static bool LoadCustom<T>(object value, string key, out T result) where T : IGDEData, new()
        {
            Dictionary<string, object> entry = value as Dictionary<string, object>;
            if (value is string other)
                Get(key = other, out entry);
            result = null;
            if (entry == null)
                return false;
            result = new T();
            result.LoadFromDict(key, entry);
            return true;
        }

        public static void ResetToDefault(string key, string field) { PlayerPrefs.DeleteKey(key + "_" + field); }

        public static bool GetBool(string key, bool defaultVal) { return PlayerPrefs.GetInt(key, defaultVal ? 1 : 0) != 0; }
        public static int GetInt(string key, int defaultVal) { return PlayerPrefs.GetInt(key, defaultVal); }
        public static float GetFloat(string key, float defaultVal) { return PlayerPrefs.GetFloat(key, defaultVal); }
        public static string GetString(string key, string defaultVal) { return PlayerPrefs.GetString(key, defaultVal); }
        /// <summary>The saved entry key resolved to a new T; defaultVal when nothing is saved.</summary>
        public static T GetCustom<T>(string key, T defaultVal) where T : IGDEData, new()
        {
            return PlayerPrefs.HasKey(key) && LoadCustom(PlayerPrefs.GetString(key), key, out T result) ? result : defaultVal;
        }

        public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
        public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
        public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
        public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
        public static void SetCustom(string key, IGDEData value) { PlayerPrefs.SetString(key, value.Key); }
    }

    /// <summary>Field reads from an entry; a missing field gives the type's default and false.</summary>
    public static class GDEDictionaryExtensions
    {
        static bool TryGet<T>(Dictionary<string, object> dict, string key, out T result)
        {
            bool found = dict.TryGetValue(key, out object value) && value != null;
            result = found ? (T)Convert.ChangeType(value, typeof(T)) : default(T);
            return found;
        }

        public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool result) { return TryGet(dict, key, out result); }
        public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int result) { return TryGet(dict, key, out result); }
        public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float result) { return TryGet(dict, key, out result); }
        public static bool TryGetString(this Dictionary<string, object> dict, string key, out string result) { return TryGet(dict, key, out result); }

        /// <summary>The field is an array [r, g, b, a].</summary>
        public static bool TryGetColor(this Dictionary<string, object> dict, string key, out Color result)
        {
            List<object> c = dict.TryGetValue(key, out object value) ? value as List<object> : null;
            result = c == null ? default(Color) : new Color(Convert.ToSingle(c[0]), Convert.ToSingle(c[1]), Convert.ToSingle(c[2]), Convert.ToSingle(c[3]));
            return c != null;
        }

        /// <summary>The field is an array of entry keys; each item is loaded with its own saved data.</summary>
        public static bool TryGetCustomList<T>(this Dictionary<string, object> dict, string key, out List<T> result) where T : IGDEData, new()
        {
            List<object> keys = dict.TryGetValue(key, out object value) ? value as List<object> : null;
            result = keys == null ? null : new List<T>();
            if (keys == null)
                return false;
            foreach (object item in keys)
                if (GDEDataManager.LoadCustom(item, key, out T custom))
                    result.Add(custom);
            return true;
        }
    }
}

public static class GDECustomExtensions
{
    /// <summary>
    /// The value under key is the entry itself (then key is its entry key, as for DataDictionary)
    /// or the key of another entry in DataDictionary.
    /// </summary>
    public static bool TryGetCustom<TKey, TValue, TCustom>(this Dictionary<TKey, TValue> dict, TKey key, out TCustom result) where TCustom : GameDataEditor.IGDEData, new()
    {
        result = null;
        return dict.TryGetValue(key, out TValue value) && GameDataEditor.GDEDataManager.LoadCustom(value, key.ToString(), out result);
    }
}
