// Stand-in for the Game Data Editor runtime (GameDataEditor): it reads the game's data file from
// Resources as JSON, one object a key with its schema under "_gdeSchema", and hands out one data
// object a key, loaded through the typed readers.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public abstract class IGDEData
    {
        public string Key;

        public abstract void LoadFromSavedData(string dataKey);
    }

    public class GDEDataDictionary
    {
        private readonly Dictionary<string, IGDEData> loaded = new Dictionary<string, IGDEData>();

        public bool TryGetCustom<T>(string key, out T data) where T : IGDEData, new()
        {
            IGDEData found;
            if (!loaded.TryGetValue(key, out found) && GDEDataManager.items.ContainsKey(key))
            {
                found = new T { Key = key };
                loaded[key] = found;
                found.LoadFromSavedData(key);
            }
            data = found as T;
            return data != null;
        }
    }

    public static class GDEDataManager
    {
        internal static Dictionary<string, JsonElement> items = new Dictionary<string, JsonElement>();
        private static List<string> keys = new List<string>();

        public static GDEDataDictionary DataDictionary { get; private set; }

        /// <summary>Loads the data file afresh, dropping what was loaded before.</summary>
        public static bool Init(string dataFilePath)
        {
            TextAsset file = Resources.Load(dataFilePath) as TextAsset;
            if (file == null) return false;
            JsonElement root = JsonDocument.Parse(file.text).RootElement;
            keys = root.EnumerateObject().Select(p => p.Name).ToList();
            items = root.EnumerateObject().ToDictionary(p => p.Name, p => p.Value);
            DataDictionary = new GDEDataDictionary();
            return true;
        }

        public static List<string> GetAllDataKeysBySchema(string schema)
        {
            return keys.Where(k => GetString(k, "_gdeSchema") == schema).ToList();
        }

        public static string GetString(string key, string field) { return items[key].GetProperty(field).GetString(); }

        public static int GetInt(string key, string field) { return items[key].GetProperty(field).GetInt32(); }

        public static float GetFloat(string key, string field) { return items[key].GetProperty(field).GetSingle(); }

        public static bool GetBool(string key, string field) { return items[key].GetProperty(field).GetBoolean(); }

        public static List<string> GetStringList(string key, string field)
        {
            return items[key].GetProperty(field).EnumerateArray().Select(e => e.GetString()).ToList();
        }
    }
}
