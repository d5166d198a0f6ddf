/*
 * Activates its GameObject on each minigame state change only when the state's EnvironnementState
 * equals activeOnState. The subscription is held by the minigame, so a hidden object still reacts
 * to later changes.
 */
using BelmeZa;
using UnityEngine;

namespace MinigameAlignment
{
    public class EnvironnmentObject : UnityBehaviour
    {
        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private Minigame minigame;

        [SerializeField] private EnvironnementState activeOnState;

        void Awake()
        {
            minigame.GameStateChanged += MinigameOnGameStateChanged;    
        }

        private void MinigameOnGameStateChanged(GameState gameState)
        {
            gameObject.SetActive(activeOnState == gameState.EnvironnementState);
        }
    }
}
