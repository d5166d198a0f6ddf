/*
 * Game state that waits for the player to trigger the start objective before landing. Activation
 * resets the tilt controller, shows the thruster button glow and spawns the start objective. Each
 * update checks that target, and once it is done, turns the glow off and switches to the landing
 * state.
 */
using BelmeZa;
using UnityEngine;

namespace MinigameAlignment
{
	public class StateBeforeLanding : GameState
	{
		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private StateLanding landingState;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private CrosshairTooltip tooltip;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private GameObject trusterButtonGlow;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private ObjectiveSpawner spawner;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private TiltController tiltController;

		private Target target;

		public override void OnActivate(Optional<GameState> lastState)
		{
			gameObject.SetActive(true);
			tooltip.SetText(string.Empty);
			trusterButtonGlow.SetActive(true);
			tiltController.ResetTiltController();

			target = spawner.SpawnMinigameStartObjective();
		}

		public override void OnDeactivate()
		{
			gameObject.SetActive(false);
			tooltip.SetText(string.Empty);
		}

		public override void UpdateSelectedState(Minigame minigame)
		{
			// target is assigned only in OnActivate, so this state must be activated before its
			// first update.
			if (target.IsDone)
			{
				trusterButtonGlow.SetActive(false);
				minigame.ChangeState(landingState, true);
			}
		}

		public override EnvironnementState EnvironnementState
		{
			get { return EnvironnementState.GoingDown; }
		}
	}
}
