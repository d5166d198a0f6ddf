using System;
using UnityEngine;

/// <summary>
/// Caches the result of a scene-wide FindObjectOfType and searches again whenever the cached object
/// is null or destroyed.
/// </summary>
public struct LazyFindComponent<T> where T:Component
{
    private T component;

    public T Component
    {
        get
        {
            if (component == null)
            {
                component = UnityEngine.Object.FindObjectOfType<T>();
            }
            return component;
        }
    }
}
