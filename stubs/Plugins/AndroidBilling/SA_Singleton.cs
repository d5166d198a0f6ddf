// Stand-in for the Android Native plug-in's SA_Singleton: one component of type T on its own kept
// GameObject, created on first use (and again after it is destroyed).
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T s_Instance;

    public static T instance
    {
        get
        {
            if (s_Instance == null)
            {
                GameObject lObject = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(lObject);
                s_Instance = lObject.AddComponent<T>();
            }
            return s_Instance;
        }
    }
}
