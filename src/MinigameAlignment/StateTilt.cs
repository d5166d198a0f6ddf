/*
 * Game state that applies one tilt step when activated, chosen by tiltSide. AUTOMATIC lets the
 * controller press toward its current lean. LEFT and RIGHT play the thruster sound, press that
 * lever, and may show the instructions. Each update advances the interior module's descent. Once
 * the tilt animation finishes, it goes to the ending state if the controller hit its dead zone, or
 * back to the going-down waiting state otherwise.
 */
using UnityEngine;

namespace MinigameAlignment
{
	public class StateTilt : GameState
	{
		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private StateGoingDownWaiting goingDownWaitingState;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private StateEnding endingState;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private CrosshairTooltip tooltip;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private TiltController tiltController;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private InteriorLunarModule interiorModule;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private NormalPlayerScore score;

		/// <summary>
		/// Set per instance in the scene, so separate StateTilt objects serve the automatic, left
		/// and right presses.
		/// </summary>
		[SerializeField]
		private StateTiltSide tiltSide;

		[SerializeField]
		private LocalizableString instructions;

		public override void OnActivate(Optional<GameState> lastState)
		{
			gameObject.SetActive(true);
			// Stays false for AUTOMATIC, which is why the scoring check below excludes that case
			// explicitly.
			bool isLeverGood = false;
			switch (tiltSide)
			{
				case StateTiltSide.AUTOMATIC:
					tiltController.TiltAsYouCan();
					break;
				case StateTiltSide.LEFT:
					MinigameAlignmentSounds.PlayThrusters();
					isLeverGood = tiltController.AddLeftAngle();
					ShowErrorTooltip(isLeverGood);
					break;
				case StateTiltSide.RIGHT:
					MinigameAlignmentSounds.PlayThrusters();
					isLeverGood = tiltController.AddRightAngle();
					ShowErrorTooltip(isLeverGood);
					break;
			}
			// A lever on the other side of the tilt levels the module (the tilt is not applied).
			if (tiltSide != StateTiltSide.AUTOMATIC && isLeverGood == false)
			{
				// A same-side press, which deepens the tilt, earns nothing.
				score.AddPointsForLeverPressed();
			}
		}

		/// <summary>
		/// Shows the instructions only after a press that deepened the tilt and only when the
		/// string has a value; otherwise the tooltip keeps its current text.
		/// </summary>
		private void ShowErrorTooltip(bool isLeverGood)
		{
			if (isLeverGood && instructions.HasValue)
			{
				tooltip.SetText(instructions.LocalizedString);
			}
		}

		public override void OnDeactivate()
		{
			gameObject.SetActive(false);
			tooltip.SetText(string.Empty);
		}

		public override void UpdateSelectedState(Minigame minigame)
		{
			interiorModule.UpdateGoingDown();
			// A press refused in the danger zone starts no animation, so this passes as soon as
			// the previous animation has finished.
			if (tiltController.IsAnimationCompleted)
			{
				// The dead-zone flag is set only when a tilt was refused past dangerZone, and
				// cleared by any reset.
				if (tiltController.IsDeadZone)
				{
					minigame.ChangeState(endingState, false);
				}
				else
				{
					minigame.ChangeState(goingDownWaitingState, false);
				}
			}
		}

		public override EnvironnementState EnvironnementState
		{
			get
			{
				return MinigameAlignment.EnvironnementState.GoingDown;
			}
		}
	}
}
