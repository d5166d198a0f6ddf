/*
 * Game state that plays the landing outside the module. On activation it hides the interior, moves
 * the viewer to a set position and turns their view toward the exterior module. It then plays the
 * exterior animations for the serialized landing type, swaps the plate to the floor type and
 * points the alignment arrow at the module. Each update waits for the animations to stop before
 * switching to the next state. Deactivation stops the animations and removes the arrow target.
 */
using BelmeZa;
using System.Collections;
using UnityEngine;
using UnityEngine.VR;

namespace MinigameAlignment
{
	public class StateLanding : GameState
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
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private GameState nextState;

		/// <summary>
		/// Serialized rather than read from NormalPlayerScore. It picks the animations and decides
		/// whether the good-landing branch runs.
		/// </summary>
		[SerializeField]
		private LandingType landingType;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private ExteriorModuleAnimations moduleAnimations;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private ExteriorModule exteriorModule;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private Plate.PlateAdapter plate;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private InteriorLunarModule interiorModule;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private Transform plateAlignTransform;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private CrosshairTooltip tooltip;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private AlignmentArrow arrow;

		public override void OnActivate(Optional<GameState> lastState)
		{
			gameObject.SetActive(true);
			interiorModule.gameObject.SetActive(false);

			CardboardSurrogate.MoveCardboardTo(viewerPosition.transform.position);

			// The look-at is put off by DelayedTurnCamera until the end of the frame instead of
			// running right after the move.
			StartCoroutine(DelayedTurnCamera());

			moduleAnimations.PlayAnimations(landingType);
			plate.ChangeFloorPlateType(Plate.FloorPlateType.FloorPlate);
			plate.AlignWith(plateAlignTransform);

			tooltip.SetText(string.Empty);

			if (landingType == LandingType.Good)
			{
				// Only a good landing makes the module unbreakable and plays the landing sound.
				exteriorModule.ImpossibleToBreak();
				MinigameAlignmentSounds.PlayLanding();
			}

			arrow.AddTarget(exteriorModule, 10);
		}

		public override void OnDeactivate()
		{
			gameObject.SetActive(false);
			moduleAnimations.StopAnimation();
			// Removes the target added in OnActivate, so the arrow stops pointing at the module
			// once this state ends.
			arrow.RemoveTarget(exteriorModule);
		}

		public override void UpdateSelectedState(Minigame minigame)
		{
			if (moduleAnimations.IsPlayingAnim == false)
			{
				minigame.ChangeState(nextState, true);
				moduleAnimations.StopAnimation();
			}
		}

		public override EnvironnementState EnvironnementState
		{
			get { return EnvironnementState.OnMoon; }
		}

		IEnumerator DelayedTurnCamera()
		{
			yield return new WaitForEndOfFrame();
			extraRotation.MakeLookAt(exteriorModule.transform, viewerPosition.transform.position, true);
		}
	}
}
