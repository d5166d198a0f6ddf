// Stand-in for NGUI's NGUITools helpers, as the game calls them.
using UnityEngine;

public static class NGUITools
{
    /// <summary>The aGameObject's component of type T, added first if it has none.</summary>
    public static T AddMissingComponent<T>(GameObject aGameObject) where T : Component
    {
        T lComponent = aGameObject.GetComponent<T>();
        if (lComponent == null)
        {
            lComponent = aGameObject.AddComponent<T>();
        }
        return lComponent;
    }
}
