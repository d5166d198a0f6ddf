// Stand-in for the Unity engine's Resources: assets registered by the start program or a test
// (prefabs), and the project's data files under its Resources/ folders, copied beside the build:
// a .json file fills the asked ScriptableObject's serialized fields, any other file is a TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset()
        {
        }

        public TextAsset(string aText)
        {
            text = aText;
        }

        public string text { get; private set; } = "";

        public override string ToString()
        {
            return text;
        }
    }

    public static partial class Resources
    {
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        private static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static T Load<T>(string aPath) where T : Object
        {
            return Load(aPath, typeof(T)) as T;
        }

        public static Object Load(string aPath)
        {
            return Load(aPath, typeof(Object));
        }

        public static Object Load(string aPath, Type aType)
        {
            if (string.IsNullOrEmpty(aPath))
            {
                return null;
            }
            string lKey = aPath + "|" + aType.FullName;
            if (s_Cache.TryGetValue(lKey, out Object lCached) && lCached != null)
            {
                return lCached;
            }
            Object lAsset = Find(aPath, aType) ?? Placeholders.Make(aPath, aType);
            if (lAsset != null)
            {
                s_Cache[lKey] = lAsset;
            }
            return lAsset;
        }

        private static Object Find(string aPath, Type aType)
        {
            Object lRegistered = Engine.Registered(aPath);
            if (lRegistered != null)
            {
                return aType.IsInstanceOfType(lRegistered) ? lRegistered : null;
            }
            string lFolder = Path.GetDirectoryName(Path.Combine(Root, aPath));
            if (!Directory.Exists(lFolder))
            {
                return null;
            }
            // Of several files sharing this name, only the alphabetically first is read, whatever
            // aType asks for; Unity instead returns the asset that matches the asked type.
            string lFile = Directory.GetFiles(lFolder, Path.GetFileName(aPath) + ".*").OrderBy(f => f).FirstOrDefault();
            if (lFile == null)
            {
                return null;
            }
            Object lArt = Placeholders.FromFile(lFile, aPath, aType);
            if (lArt != null)
            {
                return lArt;
            }
            string lText = File.ReadAllText(lFile);
            if (lFile.EndsWith(".json") && !typeof(ScriptableObject).IsAssignableFrom(aType))
            {
                // An asset asked for by path alone names its class, as an asset file's m_Script does.
                Type lScript = ScriptType(lText);
                aType = lScript != null && aType.IsAssignableFrom(lScript) ? lScript : aType;
            }
            if (lFile.EndsWith(".json") && typeof(ScriptableObject).IsAssignableFrom(aType) && !aType.IsAbstract)
            {
                ScriptableObject lObject = ScriptableObject.CreateInstance(aType);
                lObject.name = Path.GetFileName(aPath);
                using (JsonDocument lDocument = JsonDocument.Parse(lText))
                {
                    SerializedData.Fill(lObject, lDocument.RootElement);
                }
                return lObject;
            }
            if (aType.IsAssignableFrom(typeof(TextAsset)))
            {
                return new TextAsset(lText) { name = Path.GetFileName(aPath) };
            }
            return null;
        }

        private static Type ScriptType(string aJson)
        {
            using (JsonDocument lDocument = JsonDocument.Parse(aJson))
            {
                if (!lDocument.RootElement.TryGetProperty("m_Script", out JsonElement lName))
                {
                    return null;
                }
                return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(lName.GetString()))
                    .FirstOrDefault(t => t != null && typeof(ScriptableObject).IsAssignableFrom(t));
            }
        }

        /// <summary>
        /// This unloads nothing and hands back an operation that is already done at full progress,
        /// unlike Unity, which frees unused assets over time.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation { isDone = true, progress = 1f };
        }

        internal static void ClearCache()
        {
            s_Cache.Clear();
        }
    }
}
