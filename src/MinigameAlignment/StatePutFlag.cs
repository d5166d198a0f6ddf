/*
 * Game state for planting the flag. Activation moves the viewer to a fixed position, turns their
 * view toward a target transform, shows the instruction and spawns the flag objective. When that
 * objective is done, the flag visual is shown and the game moves to the outside take-off state.
 */
using BelmeZa;
using UnityEngine;

namespace MinigameAlignment
{
	public class StatePutFlag : GameState
	{
		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private CardboardSurrogate CardboardSurrogate;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private ExtraHeadRotation extraRotation;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private Transform viewerPosition;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private Transform viewerTargetPosition;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private StateOutsideTakeOff outsideTakeOffSate;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private CrosshairTooltip tooltip;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private ViewerInteraction interaction;

		[SerializeField]
		private LocalizableString instruction;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private ObjectiveSpawner spawner;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private GameObject flagVisual;

		private Target target;

		public override void OnActivate(Optional<GameState> lastState)
		{
			gameObject.SetActive(true);
			CardboardSurrogate.MoveCardboardTo(viewerPosition.transform.position);
			// The look-at runs right after the move and is passed the same viewer position the
			// camera was just moved to.
			extraRotation.MakeLookAt(viewerTargetPosition.transform, viewerPosition.transform.position, true);

			tooltip.SetText(instruction.LocalizedString);

			target = spawner.SpawnFlagObjective();
		}

		public override void OnDeactivate()
		{
			gameObject.SetActive(false);
			tooltip.SetText(string.Empty);
		}

		public override void UpdateSelectedState(Minigame minigame)
		{
			if (target.IsDone)
			{
				// The flag visual is activated before the state change and nothing here hides it
				// again, so it stays visible in the states that follow.
				flagVisual.SetActive(true);
				minigame.ChangeState(outsideTakeOffSate, false);
			}
		}

		public override EnvironnementState EnvironnementState
		{
			get { return EnvironnementState.OnMoon; }
		}
	}
}
