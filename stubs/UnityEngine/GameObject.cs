// Stand-in for the Unity engine's GameObject: a named node holding components, a Transform first,
// active in the hierarchy or not, tagged, and reached by name, tag or type.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal bool m_ActiveSelf = true;
        [NonSerialized] internal bool m_KeepOnLoad;
        /// <summary>A prefab or other asset: not in the scene, sent no messages, never found.</summary>
        [NonSerialized] internal bool m_IsAsset;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string aName, params Type[] aComponents)
        {
            name = aName;
            m_IsAsset = Engine.s_CreatingAsset;
            AddComponent<Transform>();
            Engine.Register(this);
            foreach (Type lType in aComponents)
            {
                AddComponent(lType);
            }
        }

        public Transform transform
        {
            get { return (Transform)m_Components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform lParent = transform.parent;
                return m_ActiveSelf && !m_IsAsset && (lParent == null || lParent.gameObject.activeInHierarchy);
            }
        }

        public bool CompareTag(string aTag)
        {
            return tag == aTag;
        }

        public void SetActive(bool aValue)
        {
            if (m_ActiveSelf == aValue)
            {
                return;
            }
            bool lWasActive = activeInHierarchy;
            m_ActiveSelf = aValue;
            Engine.OnActiveChanged(this, lWasActive);
        }

        #region Components

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type aType)
        {
            if (m_Components.Count > 0 && Transform.Promote(this, aType))
            {
                return transform;
            }
            foreach (RequireComponent lRequire in aType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type lRequired in lRequire.m_Types)
                {
                    if (GetComponent(lRequired) == null)
                    {
                        AddComponent(lRequired);
                    }
                }
            }
            Component lComponent = (Component)Activator.CreateInstance(aType, true);
            Engine.CreateSerializedDefaults(lComponent, 0);
            lComponent.m_GameObject = this;
            m_Components.Add(lComponent);
            Engine.Register(lComponent);
            Engine.OnComponentAdded(lComponent);
            return lComponent;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type aType)
        {
            return m_Components.FirstOrDefault(c => c != null && aType.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>()
        {
            return GetComponents(typeof(T)).Cast<T>().ToArray();
        }

        public Component[] GetComponents(Type aType)
        {
            return m_Components.Where(c => c != null && aType.IsInstanceOfType(c)).ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool aIncludeInactive)
        {
            return GetComponentsInChildren<T>(aIncludeInactive).FirstOrDefault();
        }

        public Component GetComponentInChildren(Type aType)
        {
            return GetComponentsInChildren(aType, false).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool aIncludeInactive)
        {
            return GetComponentsInChildren(typeof(T), aIncludeInactive).Cast<T>().ToArray();
        }

        public Component[] GetComponentsInChildren(Type aType, bool aIncludeInactive = false)
        {
            List<Component> lResult = new List<Component>();
            CollectInChildren(aType, aIncludeInactive, lResult);
            return lResult.ToArray();
        }

        private void CollectInChildren(Type aType, bool aIncludeInactive, List<Component> aResult)
        {
            if (!aIncludeInactive && !m_ActiveSelf)
            {
                return;
            }
            aResult.AddRange(GetComponents(aType));
            foreach (Transform lChild in transform.Children)
            {
                lChild.gameObject.CollectInChildren(aType, aIncludeInactive, aResult);
            }
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        /// <summary>
        /// This stub climbs through every parent whether its GameObject is active or not, unlike
        /// Unity, which by default returns only components on active GameObjects.
        /// </summary>
        public Component GetComponentInParent(Type aType)
        {
            for (Transform lCurrent = transform; lCurrent != null; lCurrent = lCurrent.parent)
            {
                Component lFound = lCurrent.gameObject.GetComponent(aType);
                if (lFound != null)
                {
                    return lFound;
                }
            }
            return null;
        }

        #endregion

        #region Messages

        public void SendMessage(string aMethodName)
        {
            SendMessage(aMethodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string aMethodName, object aValue)
        {
            SendMessage(aMethodName, aValue, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string aMethodName, object aValue, SendMessageOptions aOptions)
        {
            bool lReceived = false;
            foreach (Component lComponent in m_Components.ToArray())
            {
                if (lComponent is MonoBehaviour)
                {
                    lReceived |= Engine.SendMessageTo(lComponent, aMethodName, aValue);
                }
            }
            if (!lReceived && aOptions == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + aMethodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string aMethodName)
        {
            BroadcastMessage(aMethodName, null, SendMessageOptions.RequireReceiver);
        }

        /// <summary>
        /// The options argument is ignored here: this object and each child are sent the message
        /// with DontRequireReceiver, so no error is logged when nothing receives it, unlike Unity,
        /// which logs one under RequireReceiver.
        /// </summary>
        public void BroadcastMessage(string aMethodName, object aValue, SendMessageOptions aOptions)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            SendMessage(aMethodName, aValue, SendMessageOptions.DontRequireReceiver);
            foreach (Transform lChild in transform.Children.ToArray())
            {
                lChild.gameObject.BroadcastMessage(aMethodName, aValue, SendMessageOptions.DontRequireReceiver);
            }
        }

        #endregion

        #region Finding

        public static GameObject Find(string aName)
        {
            string[] lPath = aName.TrimStart('/').Split('/');
            foreach (GameObject lGo in Engine.SceneObjects())
            {
                if (!lGo.activeInHierarchy || lGo.name != lPath[lPath.Length - 1])
                {
                    continue;
                }
                Transform lCurrent = lGo.transform;
                bool lMatch = true;
                for (int i = lPath.Length - 2; i >= 0 && lMatch; i--)
                {
                    lCurrent = lCurrent.parent;
                    lMatch = lCurrent != null && lCurrent.name == lPath[i];
                }
                if (lMatch && (!aName.StartsWith("/") || lCurrent.parent == null))
                {
                    return lGo;
                }
            }
            return null;
        }

        #endregion
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public enum PrimitiveType
    {
        Sphere,
        Capsule,
        Cylinder,
        Cube,
        Plane,
        Quad
    }
}
