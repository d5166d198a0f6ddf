/*
 * Game state for lift-off. Activation moves the interior module to its going-up position and plays
 * the liftoff sound. Each update moves the module upward and shakes the head once when the
 * going-up cooldown ends. When the module's world Y passes positionYToNextState, it switches to
 * the ending state.
 */
using MinigameGravity;
using UnityEngine;

namespace MinigameAlignment
{
	public class StateTakeOff : GameState
	{
		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private StateEnding endingState;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private CrosshairTooltip tooltip;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private ViewerInteraction interaction;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private HeadShake headShake;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private InteriorLunarModule interiorLunarModule;

		[SerializeField]
		private float positionYToNextState;

		/// <summary>
		/// Keeps the shake to a single one per activation; reset in OnDeactivate so a later
		/// take-off shakes again.
		/// </summary>
		private bool isHeadShaked;
		private Target target;

		public override void OnActivate(Optional<GameState> lastState)
		{
			gameObject.SetActive(true);
			tooltip.SetText(string.Empty);
			interiorLunarModule.SetGoinupPosition();
			MinigameAlignmentSounds.PlayLiftoff();
		}

		public override void OnDeactivate()
		{
			gameObject.SetActive(false);
			tooltip.SetText(string.Empty);
			isHeadShaked = false;
		}

		public override void UpdateSelectedState(Minigame minigame)
		{
			interiorLunarModule.UpdateGoingup();
			if (interiorLunarModule.IsGoingUpCooldownFinished && !isHeadShaked)
			{
				headShake.Shake(10f);
				isHeadShaked = true;
			}
			// Strictly greater: with positionYToNextState 20, a Y of exactly 20 stays here and
			// 20.1 moves on.
			if (interiorLunarModule.gameObject.transform.position.y > positionYToNextState)
			{
				minigame.ChangeState(endingState, false);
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
