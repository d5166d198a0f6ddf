using UnityEngine;

namespace BelmeZa
{
    /// <summary>
    /// Base of the project's behaviours. It declares no Awake, Start or Update: subclasses declare
    /// their own, privately, and the engine calls them by name.
    /// </summary>
    public class UnityBehaviour : MonoBehaviour
    {
        protected virtual void OnDestroy()
        {
        }
    }
}
