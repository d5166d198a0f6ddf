using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Caches a component of type T found on a source's GameObject. GetComponent runs again only when
/// the cache is null or the source differs from the previous one. As a struct, each copy keeps its
/// own cache.
/// </summary>
public struct LazyComponent<T> where T:class
{
    private T component;
    private Component getFromComponent;
    private GameObject getFromGameObject;

    public T Component(Component getFrom)
    {
        if (component == null || getFromComponent != getFrom)
        {
            getFromComponent = getFrom;
            // The non-generic GetComponent with an as-cast returns null when nothing matches.
            component = getFrom.gameObject.GetComponent(typeof(T)) as T;
        }

        return component;
    }

    public T Component(GameObject getFrom)
    {
        // Looks up again when the cache is empty or the source GameObject changes.
        if (component == null || getFromGameObject != getFrom)
        {
            getFromGameObject = getFrom;
            component = getFrom.GetComponent(typeof(T)) as T;
        }

        return component;
    }
}
