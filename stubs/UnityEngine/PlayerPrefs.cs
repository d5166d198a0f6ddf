// Stand-in for the Unity engine's PlayerPrefs: keys kept in a JSON file under
// Application.persistentDataPath, written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, JsonElement> s_Values;
        private static string s_LoadedFrom;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        private static Dictionary<string, JsonElement> Values
        {
            get
            {
                // The keys are reloaded whenever Application.persistentDataPath changes, so each
                // data path has its own set of keys; Unity keeps PlayerPrefs in a platform store
                // that does not follow that path.
                if (s_Values == null || s_LoadedFrom != FilePath)
                {
                    s_LoadedFrom = FilePath;
                    s_Values = File.Exists(s_LoadedFrom)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(s_LoadedFrom))
                        : new Dictionary<string, JsonElement>();
                }
                return s_Values;
            }
        }

        private static void Set(string aKey, object aValue)
        {
            Values[aKey] = JsonSerializer.SerializeToElement(aValue);
            Save();
        }

        public static void SetInt(string aKey, int aValue) { Set(aKey, aValue); }
        public static void SetFloat(string aKey, float aValue) { Set(aKey, aValue); }

        public static int GetInt(string aKey, int aDefault = 0)
        {
            return Values.TryGetValue(aKey, out JsonElement lValue) && lValue.ValueKind == JsonValueKind.Number &&
                   lValue.TryGetInt32(out int lInt) ? lInt : aDefault;
        }

        public static float GetFloat(string aKey, float aDefault = 0f)
        {
            return Values.TryGetValue(aKey, out JsonElement lValue) && lValue.ValueKind == JsonValueKind.Number
                ? lValue.GetSingle() : aDefault;
        }

        public static bool HasKey(string aKey) { return Values.ContainsKey(aKey); }

        public static void DeleteKey(string aKey)
        {
            Values.Remove(aKey);
            Save();
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        internal static void ResetState()
        {
            s_Values = null;
        }
    }
}
