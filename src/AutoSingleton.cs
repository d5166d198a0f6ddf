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

        // The destroyed live instance clears the static reference, so the next GetInstance creates a
        // new one.
        if (instance == this as T)
        {
            instance = null;
        }
    }

    protected virtual void Awake()
    {
        // A second instance destroys its own GameObject and leaves the static reference as it is.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }

        instance = this as T;
    }
}
