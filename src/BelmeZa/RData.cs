/*
 * References an asset by GUID and resolves its Resources path and type through a map. The map is
 * parsed once, on first use, from a text asset. The asset itself is loaded with Resources.Load on
 * the first read of target. The folder-and-name constructor goes the other way, searching the map
 * for the path to find the GUID. Path, type and asset are cached per instance and not serialized;
 * only the GUID is. Equality and hashing use the GUID alone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace BelmeZa
{
    /// <summary>
    /// A reference to an asset by its GUID. The asset's Resources path and type come from one plain
    /// map file (Resources/RDataMap, a line per asset: GUID, type name, path); the asset itself is
    /// loaded on demand. Two references to the same GUID are equal.
    /// </summary>
    [Serializable]
    public class RData
    {
        private const string MAP_PATH = "RDataMap";
        /// <summary>
        /// Shared by all instances; built once and kept for the run.
        /// </summary>
        private static Dictionary<string, string[]> s_Map;

        [SerializeField]
        private string m_GUID = string.Empty;

        [NonSerialized]
        private string m_Path;
        [NonSerialized]
        private Type m_Type;
        [NonSerialized]
        private Object m_Target;

        public RData()
        {
        }

        public RData(string aGuid)
        {
            // Null becomes empty, so GetHashCode never sees a null GUID.
            m_GUID = aGuid ?? string.Empty;
        }

        /// <summary>The asset named aName in aFolder; empty when the map has no such asset.</summary>
        public RData(string aFolder, string aName, Type aType)
        {
            m_Path = string.IsNullOrEmpty(aFolder) ? aName : aFolder + "/" + aName;
            m_Type = aType;
            // Scans every entry. If several share the path, the last one met wins; with none the
            // GUID stays empty, while the path and type set here are still used.
            foreach (KeyValuePair<string, string[]> lEntry in Map)
            {
                if (lEntry.Value[1] == m_Path)
                {
                    m_GUID = lEntry.Key;
                }
            }
        }

        private static Dictionary<string, string[]> Map
        {
            get
            {
                if (s_Map == null)
                {
                    s_Map = new Dictionary<string, string[]>();
                    TextAsset lMap = Resources.Load<TextAsset>(MAP_PATH);
                    foreach (string lLine in (lMap != null ? lMap.text : string.Empty).Split('\n'))
                    {
                        // At most three fields, so the path keeps any spaces after the second
                        // separator. Lines with fewer fields or starting with # are skipped; a
                        // repeated GUID keeps its last line.
                        string[] lParts = lLine.Trim().Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
                        if (lParts.Length == 3 && !lParts[0].StartsWith("#"))
                        {
                            s_Map[lParts[0]] = new[] { lParts[1], lParts[2] };
                        }
                    }
                }
                return s_Map;
            }
        }

        public string GUID
        {
            get { return m_GUID; }
        }

        /// <summary>The asset's path under Resources.</summary>
        public string ResourcesName
        {
            get
            {
                string[] lEntry;
                // A path given to the constructor wins over the map; an unknown GUID gives an
                // empty path.
                return m_Path ?? (Map.TryGetValue(m_GUID, out lEntry) ? lEntry[1] : string.Empty);
            }
        }

        public string name
        {
            get
            {
                string lPath = ResourcesName;
                // The text after the last slash, so Levels/Menu gives Menu; with no slash
                // LastIndexOf is -1 and the whole path is returned.
                return lPath.Substring(lPath.LastIndexOf('/') + 1);
            }
        }

        /// <summary>GameObject for a prefab, UnityEngine.Object for a scene, else the asset's class.</summary>
        public Type type
        {
            get
            {
                string[] lEntry;
                if (m_Type == null && Map.TryGetValue(m_GUID, out lEntry))
                {
                    m_Type = lEntry[0] == "GameObject" ? typeof(GameObject)
                        : lEntry[0] == "Object" ? typeof(Object)
                        : Type.GetType(lEntry[0]) ?? typeof(RData).Assembly.GetType(lEntry[0]);
                }
                return m_Type;
            }
        }

        /// <summary>The asset, loaded on first use.</summary>
        public Object target
        {
            get
            {
                // Retried on each read while the asset is null, so a failed load is tried again
                // next time.
                if (m_Target == null && type != null)
                {
                    m_Target = Resources.Load(ResourcesName, type);
                }
                return m_Target;
            }
        }

        public Coroutine Load()
        {
            return ScreenManager.Instance.StartCoroutine(LoadRoutine());
        }

        private IEnumerator LoadRoutine()
        {
            // The asset loads one frame after Load, through target.
            yield return null;
            Object lTarget = target;
        }

        public void Dispose()
        {
            // Drops only this reference's cache; the next read of target loads the asset again.
            m_Target = null;
        }

        public static bool IsNullOrEmpty(RData aData)
        {
            return aData == null || string.IsNullOrEmpty(aData.m_GUID);
        }

        public override bool Equals(object aOther)
        {
            RData lOther = aOther as RData;
            return lOther != null && lOther.m_GUID == m_GUID;
        }

        public override int GetHashCode()
        {
            return m_GUID.GetHashCode();
        }

        public override string ToString()
        {
            return ResourcesName + " (" + m_GUID + ")";
        }
    }

    [Serializable]
    public class RDataAndEnum<T>
    {
        public RData m_RData;
        public T m_Enum;
    }

    [Serializable]
    public class RDataAndLayer
    {
        public RData m_Screen;
        public string m_Layer;
    }
}
