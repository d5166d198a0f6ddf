/*
 * Keeps references to the alternate UIs and the minigame and subscribes to minigame state changes
 * in Awake. The handler takes no action, so state changes have no effect here.
 */
using BelmeZa;
using UnityEngine;

namespace MinigameGravity
{
    public class LauncherUi : BelmeZa.UnityBehaviour
    {
        [SerializeField]
        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private AlternateUi alternateUis;

        [SerializeField]
        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private Minigame minigame;

        private void Awake()
        {
            minigame.StateChanged += MinigameOnStateChanged;
        }

        private void MinigameOnStateChanged(MinigameGravityState minigameGravityState)
        {
        }
    }
}
