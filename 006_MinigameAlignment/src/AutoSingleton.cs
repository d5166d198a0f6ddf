using BelmeZa;
using UnityEngine;

/// <summary>
/// Lazy singleton: the first GetInstance call creates a GameObject named after T when none exists.
/// </summary>
public class AutoSingleton<T> : UnityBehaviour where T : Component
{
    private static T instance;

    public static T GetInstance()
    {

        if (instance == null)
        {
            GameObject go = new GameObject(typeof (T).Name);
            instance = go.AddComponent<T>();
        }

        return instance;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Any destroyed instance clears the static reference, so the next GetInstance creates a
        // new one.
        instance = null;
    }

    protected virtual void Awake()
    {
        // A second instance destroys its own GameObject, but still overwrites the static reference
        // below.
        if (instance != null)
        {
            Destroy(gameObject);
        }

        instance = this as T;
    }
}
