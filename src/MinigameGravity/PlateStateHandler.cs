/*
 * Connects the plate's buttons to the game: reset restarts the round through Minigame.Reset, and
 * exit loads the solar system scene. The handlers are attached in Start rather than Awake.
 */
using BelmeZa;
using UnityEngine;

namespace MinigameGravity
{
    public class PlateStateHandler : BelmeZa.UnityBehaviour
    {
        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        [SerializeField]
        private Minigame minigame;

        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        [SerializeField]
        private Plate.PlateAdapter adapter;

        private void Start()
        {
            adapter.ExitPressed += OnExitPressed;
            adapter.ResetPressed += OnResetPressed;
        }

        private void OnResetPressed()
        {
            minigame.Reset();
        }

        private void OnExitPressed()
        {
            ESceneMap.Value.VrLoadScene(EScene.SolarSystem);
        }
    }
}
