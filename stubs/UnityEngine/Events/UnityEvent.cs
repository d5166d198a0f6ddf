// Stand-in for the Unity engine's UnityEvent and UnityAction: a list of listeners called in the
// order they were added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 aArg0);

    public abstract class UnityEventBase
    {
        private readonly List<Delegate> m_Listeners = new List<Delegate>();

        protected void Add(Delegate aListener)
        {
            m_Listeners.Add(aListener);
        }

        protected void Remove(Delegate aListener)
        {
            int lIndex = m_Listeners.LastIndexOf(aListener);
            if (lIndex >= 0)
            {
                m_Listeners.RemoveAt(lIndex);
            }
        }

        /// <summary>The listeners as they are when the call starts: one added meanwhile waits for the next.</summary>
        protected Delegate[] Listeners
        {
            get { return m_Listeners.ToArray(); }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction aCall)
        {
            Add(aCall);
        }

        public void RemoveListener(UnityAction aCall)
        {
            Remove(aCall);
        }

        public void Invoke()
        {
            foreach (Delegate lListener in Listeners)
            {
                ((UnityAction)lListener)();
            }
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> aCall)
        {
            Add(aCall);
        }

        public void RemoveListener(UnityAction<T0> aCall)
        {
            Remove(aCall);
        }

        public void Invoke(T0 aArg0)
        {
            foreach (Delegate lListener in Listeners)
            {
                ((UnityAction<T0>)lListener)(aArg0);
            }
        }
    }
}
