/*
 * Shows the laser object only while the launcher is usable, toggling its game object each time the
 * launcher reports a usability change.
 */
using UnityEngine;

namespace MinigameGravity
{
    public class LauncherLaser : BelmeZa.UnityBehaviour
    {
        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private Launcher launcher;

        private void Awake()
        {
            launcher.LauncherUsabilityChanged += UsabilityChanged;
        }

        private void UsabilityChanged(Launcher launcher)
        {
            gameObject.SetActive(launcher.IsLauncherUseable);
        }
    }
}
