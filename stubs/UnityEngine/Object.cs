// Stand-in for the Unity engine's object model: UnityEngine.Object, ScriptableObject and the
// serialization attributes. Destroyed objects compare equal to null, as in the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSaveInEditor = 4,
        NotEditable = 8,
        DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32,
        DontSave = 52,
        HideAndDontSave = 61
    }

    public partial class Object
    {
        private static int s_NextId;
        [NonSerialized] internal bool m_Destroyed;
        [NonSerialized] private readonly int m_InstanceId = ++s_NextId;
        [NonSerialized] private string m_Name;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public HideFlags hideFlags { get; set; }

        public int GetInstanceID()
        {
            return m_InstanceId;
        }

        public override string ToString()
        {
            return (m_Name ?? "") + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object aOther)
        {
            if (aOther is Object lOther)
            {
                return this == lOther;
            }
            return aOther == null && m_Destroyed;
        }

        public override int GetHashCode()
        {
            return m_InstanceId;
        }

        public static bool operator ==(Object aLeft, Object aRight)
        {
            bool lLeftNull = (object)aLeft == null || aLeft.m_Destroyed;
            bool lRightNull = (object)aRight == null || aRight.m_Destroyed;
            if (lLeftNull || lRightNull)
            {
                return lLeftNull && lRightNull;
            }
            return ReferenceEquals(aLeft, aRight);
        }

        public static bool operator !=(Object aLeft, Object aRight)
        {
            return !(aLeft == aRight);
        }

        public static implicit operator bool(Object aObject)
        {
            return aObject != null;
        }

        #region Creation and destruction

        public static Object Instantiate(Object aOriginal)
        {
            return Engine.Clone(aOriginal, null);
        }

        public static Object Instantiate(Object aOriginal, Vector3 aPosition, Quaternion aRotation)
        {
            return Engine.Clone(aOriginal, null, aPosition, aRotation);
        }

        public static T Instantiate<T>(T aOriginal) where T : Object
        {
            return (T)Engine.Clone(aOriginal, null);
        }

        public static T Instantiate<T>(T aOriginal, Transform aParent) where T : Object
        {
            return (T)Engine.Clone(aOriginal, aParent);
        }

        public static void Destroy(Object aObject)
        {
            Destroy(aObject, 0f);
        }

        public static void Destroy(Object aObject, float aDelay)
        {
            if (aObject != null)
            {
                Engine.ScheduleDestroy(aObject, aDelay);
            }
        }

        public static void DestroyImmediate(Object aObject)
        {
            if (aObject != null)
            {
                Engine.DestroyNow(aObject);
            }
        }

        public static void DontDestroyOnLoad(Object aObject)
        {
            GameObject lGo = aObject as GameObject ?? (aObject as Component)?.gameObject;
            if (lGo != null)
            {
                // This stub marks the root of the object's hierarchy, so a child passed in keeps
                // its whole tree, unlike Unity, which acts only on root objects and warns for
                // others.
                lGo.transform.root.gameObject.m_KeepOnLoad = true;
            }
        }

        #endregion

        #region Finding

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type aType)
        {
            return FindObjectsOfType(aType).FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        /// <summary>The array is of the asked type, so it can be cast to, e.g., MenuScreen[].</summary>
        public static Object[] FindObjectsOfType(Type aType)
        {
            List<Object> lFound = Engine.FindAll(aType, false).ToList();
            Object[] lResult = (Object[])Array.CreateInstance(typeof(Object).IsAssignableFrom(aType) ? aType : typeof(Object), lFound.Count);
            lFound.CopyTo(lResult);
            return lResult;
        }

        #endregion

        internal virtual void OnDestroyedByEngine()
        {
        }
    }

    /// <summary>A data asset: created by code or read from a Resources data file.</summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type aType)
        {
            ScriptableObject lObject = (ScriptableObject)Activator.CreateInstance(aType, true);
            Engine.CreateSerializedDefaults(lObject, 0);
            // The new instance is named after its type here, unlike Unity, where a
            // ScriptableObject made by CreateInstance has an empty name.
            lObject.name = aType.Name;
            Engine.SendMessageTo(lObject, "Awake");
            Engine.SendMessageTo(lObject, "OnEnable");
            return lObject;
        }
    }

    #region Attributes

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : PropertyAttribute
    {
        /// <summary>
        /// The limits are thrown away in this stub, unlike Unity, which keeps them in the
        /// attribute's min and max fields.
        /// </summary>
        public RangeAttribute(float aMin, float aMax) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type[] m_Types;

        /// <summary>
        /// Only the one-type constructor exists here, unlike Unity, which also takes two or three
        /// required types.
        /// </summary>
        public RequireComponent(Type aType) { m_Types = new[] { aType }; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string aName) { }
    }

    #endregion
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string aOldName) { }
    }
}
