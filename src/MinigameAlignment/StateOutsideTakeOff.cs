/*
 * Game state on the moon surface that shows an instruction, spawns the enter-shutter objective
 * and, once the player completes it, switches to the inside take-off state.
 */
using BelmeZa;
using UnityEngine;

namespace MinigameAlignment
{
	public class StateOutsideTakeOff : GameState
	{
		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private StateInsideTakeOff insideTakeOffState;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private CrosshairTooltip tooltip;

		[SerializeField]
		private LocalizableString instruction;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private ObjectiveSpawner spawner;

		private Target target;
		public override void OnActivate(Optional<GameState> lastState)
		{
			gameObject.SetActive(true);
			tooltip.SetText(instruction.LocalizedString);

			target = spawner.SpawnEnterShutterObjective();
		}

		public override void OnDeactivate()
		{
			gameObject.SetActive(false);
			tooltip.SetText(string.Empty);
		}

		public override void UpdateSelectedState(Minigame minigame)
		{
			// target is assigned only in OnActivate, so the state must be activated before its
			// first update.
			if (target.IsDone)
			{
				minigame.ChangeState(insideTakeOffState, true);
			}
		}

		public override EnvironnementState EnvironnementState
		{
			get { return EnvironnementState.OnMoon; }
		}
	}
}
