/*
 * Game state that opens the alignment minigame. Activation resets the exterior and interior
 * modules, clears the tooltip, lights the thruster button glow, hides the flag, resets tilt and
 * score, and spawns the start objective target. Each update advances the interior module's start
 * behaviour. Once that target reports done, it turns the glow off and switches to the going-down
 * waiting state. The plate is realigned with the viewer only on a first activation or when the
 * previous state's environment is not GoingDown.
 */
using UnityEngine;

namespace MinigameAlignment
{
	public class StateStart : GameState
	{
		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private StateGoingDownWaiting goingDown;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private Transform viewerLookat;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private ExteriorModule exteriorModule;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private Plate.PlateAdapter plateAdapter;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private InteriorLunarModule interiorModule;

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
		private GameObject flagVisual;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private TiltController tiltController;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private NormalPlayerScore score;

		/// <summary>
		/// Set by OnActivate; UpdateSelectedState reads IsDone on it, so activation must come
		/// before any update.
		/// </summary>
		private Target target;

		public override void OnActivate(Optional<GameState> lastState)
		{
			gameObject.SetActive(true);
			exteriorModule.ResetTransform();
			exteriorModule.ShowFrozen();
			interiorModule.gameObject.SetActive(true);
			interiorModule.OnStartStateActivated();
			// Since this state and the tilt and take-off states all report GoingDown, re-entering
			// from any of them leaves the plate in place.
			if (lastState.HasValue == false || lastState.Value.EnvironnementState != MinigameAlignment.EnvironnementState.GoingDown)
			{
				plateAdapter.AlignWith(viewerLookat);
				plateAdapter.ChangeFloorPlateType(Plate.FloorPlateType.BehindPlate);
			}
			tooltip.SetText(string.Empty);
			// Stays lit until the start target is done, when UpdateSelectedState switches it off
			// before leaving.
			trusterButtonGlow.SetActive(true);
			flagVisual.SetActive(false);
			tiltController.ResetTiltController();
			score.ResetCurrentScore();
			target = spawner.SpawnMinigameStartObjective();
		}

		public override void OnDeactivate()
		{
			gameObject.SetActive(false);
			// Clearing the text here as well as on activation leaves no stale tooltip for the next
			// state.
			tooltip.SetText(string.Empty);
		}

		public override void UpdateSelectedState(Minigame minigame)
		{
			interiorModule.UpdateStartState();
			if (target.IsDone)
			{
				trusterButtonGlow.SetActive(false);
				minigame.ChangeState(goingDown, false);
			}
		}

		/// <summary>
		/// Read by StateStart.OnActivate on the previous state to decide whether to realign the
		/// plate.
		/// </summary>
		public override EnvironnementState EnvironnementState
		{
			get
			{
				return MinigameAlignment.EnvironnementState.GoingDown;
			}
		}
	}
}
