// Stand-in for the Unity engine's older calls kept for UnityScript: components by class name,
// a child component by type, and StartCoroutine_Auto.
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public sealed partial class GameObject
    {
        /// <summary>Adds the component class named aClassName (any loaded assembly); null if there is none.</summary>
        public Component AddComponent(string aClassName)
        {
            Type lType = AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(aClassName, false))
                .FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t));
            if (lType == null)
            {
                Debug.LogError("AddComponent: no component class named " + aClassName);
                return null;
            }
            return AddComponent(lType);
        }

        /// <summary>The first component whose class is named aClassName, or null.</summary>
        public Component GetComponent(string aClassName)
        {
            return m_Components.FirstOrDefault(c => c != null && c.GetType().Name == aClassName);
        }
    }

    public partial class Component
    {
        public Component GetComponent(string aClassName)
        {
            return m_GameObject.GetComponent(aClassName);
        }

        public Component GetComponentInChildren(Type aType)
        {
            return m_GameObject.GetComponentInChildren(aType);
        }
    }

    public partial class MonoBehaviour
    {
        public Coroutine StartCoroutine_Auto(IEnumerator aRoutine)
        {
            return StartCoroutine(aRoutine);
        }
    }
}
