// Stand-in for the Unity engine's Resources.FindObjectsOfTypeAll: every loaded object of a type,
// inactive ones and assets (prefabs) too.
using System;
using System.Linq;

namespace UnityEngine
{
    public static partial class Resources
    {
        public static Object[] FindObjectsOfTypeAll(Type aType)
        {
            return Engine.AllLoaded(aType);
        }
    }

    public static partial class Engine
    {
        internal static Object[] AllLoaded(Type aType)
        {
            GameObject[] lObjects = s_GameObjects.Where(g => !g.m_Destroyed).ToArray();
            if (typeof(GameObject).IsAssignableFrom(aType))
            {
                return lObjects.Cast<Object>().ToArray();
            }
            return lObjects.SelectMany(g => g.m_Components).Where(aType.IsInstanceOfType).Cast<Object>().ToArray();
        }
    }
}
