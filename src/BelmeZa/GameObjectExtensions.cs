using UnityEngine;

namespace BelmeZa
{
    public static class GameObjectExtensions
    {
        /// <summary>
        /// Returns the T already on the object, or adds one.
        /// </summary>
        public static T AddComponentIfMissing<T>(this GameObject aGameObject) where T : Component
        {
            T lComponent = aGameObject.GetComponent<T>();
            if (lComponent == null)
                lComponent = aGameObject.AddComponent<T>();
            return lComponent;
        }
    }
}
