using UnityEngine;

namespace BelmeZa
{
    /// <summary>
    /// One instance of T per run. The first instance to wake (or the one Instance finds or creates)
    /// is kept and initialized once; any later one destroys its GameObject.
    /// </summary>
    public abstract class MonoSingleton<T> : UnityBehaviour where T : MonoSingleton<T>
    {
        private static T s_Instance;

        public static bool IsInstantiated
        {
            get { return s_Instance != null; }
        }

        public static T Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    T lInstance = FindObjectOfType<T>();
                    if (lInstance == null)
                    {
                        lInstance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                    lInstance.Register();
                }
                return s_Instance;
            }
        }

        protected abstract void Init();

        private void Awake()
        {
            Register();
        }

        private void Register()
        {
            if (s_Instance == null)
            {
                s_Instance = (T)this;
                Init();
            }
            else if (s_Instance != this)
            {
                Destroy(gameObject);
            }
        }

        protected override void OnDestroy()
        {
            if (s_Instance == this)
            {
                s_Instance = null;
            }
            base.OnDestroy();
        }
    }
}
