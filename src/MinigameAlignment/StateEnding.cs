/*
 * Final game state. It shows either the win or the fail help panel, chosen by the serialized
 * ending type, and waits for the Cardboard trigger before loading the museum scene.
 */
using BelmeZa;
using UnityEngine;

namespace MinigameAlignment
{
	public class StateEnding : GameState
	{
		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private StateStart startState;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private CrosshairTooltip tooltip;

		[SerializeField]
		private EndingType endingType;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private ViewerInteraction interaction;

		[SerializeField]
		[SerializationOptions(RequireNotNull = false)]
		private TogglableHelpSource help;

		[SerializeField]
		[SerializationOptions(RequireNotNull = false)]
		private TogglableHelpSource failPanel;

		[SerializeField]
		[SerializationOptions(RequireNotNull = false)]
		private TogglableHelpSource winPanel;

		private Target target;

		public override void OnActivate(Optional<GameState> lastState)
		{
			help.IsHelpUsable = false;
			gameObject.SetActive(true);
			// All three usability flags are set before ShowFirstActiveHelpSource is called, so
			// that call sees this ending's settings. Any ending type other than Good or Bad leaves
			// both panels unusable.
			winPanel.IsHelpUsable = (endingType == EndingType.Good);
			failPanel.IsHelpUsable = (endingType == EndingType.Bad);

			Help.ShowFirstActiveHelpSource();
		}

		public override void OnDeactivate()
		{
			gameObject.SetActive(false);
			tooltip.SetText(string.Empty);
		}

		public override void UpdateSelectedState(Minigame minigame)
		{
			// The trigger is checked on every update, so the scene load starts on the first frame
			// the trigger is reported.
			if (Cardboard.SDK.Triggered)
			{
				ESceneMap.Value.VrLoadScene(EScene.Museum);
			}
		}

		public override EnvironnementState EnvironnementState
		{
			get { return EnvironnementState.GoingDown; }
		}
	}
}
