// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour: components live on a
// GameObject; MonoBehaviour messages are called by reflection by the frame loop (Engine).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public bool CompareTag(string aTag)
        {
            return m_GameObject.CompareTag(aTag);
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public Component GetComponent(Type aType)
        {
            return m_GameObject.GetComponent(aType);
        }

        public T[] GetComponents<T>()
        {
            return m_GameObject.GetComponents<T>();
        }

        public Component[] GetComponents(Type aType)
        {
            return m_GameObject.GetComponents(aType);
        }

        public T GetComponentInChildren<T>()
        {
            return m_GameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInChildren<T>(bool aIncludeInactive)
        {
            return m_GameObject.GetComponentInChildren<T>(aIncludeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_GameObject.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool aIncludeInactive)
        {
            return m_GameObject.GetComponentsInChildren<T>(aIncludeInactive);
        }

        public Component[] GetComponentsInChildren(Type aType, bool aIncludeInactive = false)
        {
            return m_GameObject.GetComponentsInChildren(aType, aIncludeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return m_GameObject.GetComponentInParent<T>();
        }

        public void SendMessage(string aMethodName, object aValue = null,
            SendMessageOptions aOptions = SendMessageOptions.RequireReceiver)
        {
            m_GameObject.SendMessage(aMethodName, aValue, aOptions);
        }

        public void BroadcastMessage(string aMethodName, object aValue = null,
            SendMessageOptions aOptions = SendMessageOptions.RequireReceiver)
        {
            m_GameObject.BroadcastMessage(aMethodName, aValue, aOptions);
        }
    }

    public partial class Behaviour : Component
    {
        [NonSerialized] internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                Engine.OnEnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; }
        }
    }

    public partial class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Awoken;
        [NonSerialized] internal bool m_Started;
        [NonSerialized] internal bool m_OnEnableSent;
        [NonSerialized] internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        #region Coroutines

        public Coroutine StartCoroutine(IEnumerator aRoutine)
        {
            return Engine.StartCoroutine(this, aRoutine);
        }

        public Coroutine StartCoroutine(string aMethodName)
        {
            return StartCoroutine(aMethodName, null);
        }

        /// <summary>
        /// A name with no such method gives null here without any message, whereas Unity logs an
        /// error that the coroutine couldn't be started.
        /// </summary>
        public Coroutine StartCoroutine(string aMethodName, object aValue)
        {
            object lResult = Engine.Call(this, aMethodName, aValue);
            Coroutine lCoroutine = StartCoroutine((IEnumerator)lResult);
            if (lCoroutine != null)
            {
                lCoroutine.m_MethodName = aMethodName;
            }
            return lCoroutine;
        }

        public void StopCoroutine(IEnumerator aRoutine)
        {
            foreach (Coroutine lCoroutine in m_Coroutines.ToArray())
            {
                if (lCoroutine.m_Root == aRoutine)
                {
                    lCoroutine.Stop();
                }
            }
        }

        public void StopCoroutine(Coroutine aRoutine)
        {
            if (aRoutine != null)
            {
                aRoutine.Stop();
            }
        }

        public void StopCoroutine(string aMethodName)
        {
            foreach (Coroutine lCoroutine in m_Coroutines.ToArray())
            {
                if (lCoroutine.m_MethodName == aMethodName)
                {
                    lCoroutine.Stop();
                }
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine lCoroutine in m_Coroutines.ToArray())
            {
                lCoroutine.Stop();
            }
        }

        #endregion

        public static void print(object aMessage)
        {
            Debug.Log(aMessage);
        }
    }

    #region Yield instructions

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float aSeconds)
        {
            m_Seconds = aSeconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    /// <summary>A running routine: a stack of enumerators, the innermost one stepped first.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal string m_MethodName;
        internal object m_Waiting;
        internal float m_ResumeTime;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour aOwner, IEnumerator aRoutine)
        {
            m_Owner = aOwner;
            m_Root = aRoutine;
            m_Stack.Push(aRoutine);
        }

        internal void Stop()
        {
            m_Done = true;
            m_Owner.m_Coroutines.Remove(this);
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        public float progress { get; internal set; }

        public bool allowSceneActivation { get; set; } = true;
    }

    #endregion
}
