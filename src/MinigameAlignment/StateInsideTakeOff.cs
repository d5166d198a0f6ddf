/*
 * Game state inside the module before take-off. On activation it resets and freezes the exterior
 * module, shows and prepares the interior, and lines the floor plate up with a look-at transform.
 * It also shows the instruction and spawns the start objective with the thruster button glow on.
 * Each update calls the interior module's start-state update, and once the objective is done,
 * turns the glow off and switches to the take-off state.
 */
using BelmeZa;
using UnityEngine;

namespace MinigameAlignment
{
	public class StateInsideTakeOff : GameState
	{
		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private StateTakeOff takeOffState;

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
		private LocalizableString instruction;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private ObjectiveSpawner spawner;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private GameObject trusterButtonGlow;

		private Target target;

		public override void OnActivate(Optional<GameState> lastState)
		{
			gameObject.SetActive(true);

			exteriorModule.ResetTransform();
			exteriorModule.ShowFrozen();

			interiorModule.gameObject.SetActive(true);
			interiorModule.OnStartStateActivated();

			plateAdapter.AlignWith(viewerLookat);
			plateAdapter.ChangeFloorPlateType(Plate.FloorPlateType.BehindPlate);

			tooltip.SetText(instruction.LocalizedString);

			target = spawner.SpawnMinigameStartObjective();
			trusterButtonGlow.SetActive(true);
		}

		public override void OnDeactivate()
		{
			gameObject.SetActive(false);
			tooltip.SetText(string.Empty);
		}

		public override void UpdateSelectedState(Minigame minigame)
		{
			interiorModule.UpdateStartState();

			// target is assigned only in OnActivate, so activation must come before the first
			// update.
			if (target.IsDone)
			{
				trusterButtonGlow.SetActive(false);
				minigame.ChangeState(takeOffState, false);
			}
		}

		public override EnvironnementState EnvironnementState
		{
			get { return EnvironnementState.GoingDown; }
		}
	}
}
