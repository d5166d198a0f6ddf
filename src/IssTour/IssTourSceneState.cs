/*
 * Base behaviour for one ISS tour stop. ActivateState enables help, activates its game object,
 * configures the plate template and hooks the exit and information buttons, then shows its own
 * photosphere texture and rotation; DeactivateState reverses the help, object and plate-event
 * steps. Exit loads the Museum scene, information opens this state's panel at the viewer's head
 * rotation, and ChangeState and ChangeToState route transitions through the owning IssTour's fade.
 */
using BelmeZa;
using UnityEngine;

namespace IssTour
{

	public class IssTourSceneState : UnityBehaviour
	{
		[SerializationOptions (RequireNotNull = true, AutoInject = true)]
		[SerializeField] private IssTour issTour;

		[SerializationOptions (RequireNotNull = true, AutoInject = true)]
		[SerializeField] private TogglableHelpSource help;

		[SerializationOptions (RequireNotNull = true)]
		[SerializeField] private InformationPanelData infoData;

		[SerializationOptions (RequireNotNull = true)]
		[SerializeField] private Plate.Template template;

		[SerializationOptions (RequireNotNull = true, AutoInject = true)]
		[SerializeField] private Plate.PlateAdapter plateAdapter;

		[SerializeField]
		[SerializationOptions (RequireNotNull = true, AutoInject = true)] private Photosphere photosphere;
		[SerializeField] private float photoRotation;
		[SerializeField]
		[SerializationOptions (RequireNotNull = true)]
		private RData moduleTexture;

		private System.Action informationAction;

		public virtual void ActivateState(IssTourViewer viewer, Optional<IssTourSceneState> lastState)
		{
			help.IsHelpUsable = true;
			SetRelatedObjectState(true);
			SetupPlate(viewer);
			// Texture and rotation are not reset on deactivation; the next activated state
			// replaces them.
			photosphere.SetTexture(moduleTexture.target as Texture);
			photosphere.SetRotation(photoRotation);
		}

		public virtual void DeactivateState()
		{
			help.IsHelpUsable = false;
			SetRelatedObjectState(false);
			UnSetupPlate();
		}

		/// <summary>
		/// Empty hook that IssTour calls every LateUpdate for the active state.
		/// </summary>
		public virtual void UpdateSelectedState(IssTourViewer viewer)
		{
		}

		private void ToggleInformation(IssTourViewer viewer)
		{
			viewer.InfoPanel.Show(viewer.HeadRotation, infoData, null);
		}

		protected virtual void SetRelatedObjectState(bool state)
		{
			gameObject.SetActive(state);
		}

		private void SetupPlate(IssTourViewer viewer)
		{
			SetupPlateAppearance();
			RegisterPlateEvents(viewer);
		}

		private void UnSetupPlate()
		{
			UnregisterPlateEvents();
		}

		private void SetupPlateAppearance()
		{
			plateAdapter.ChangeFloorPlateType(Plate.FloorPlateType.StandingPlate);
			plateAdapter.Template = template;
		}

		private void RegisterPlateEvents(IssTourViewer viewer)
		{
			plateAdapter.ExitPressed += OnExitPressed;
			// The lambda is stored so UnregisterPlateEvents removes this same delegate instance; a
			// new lambda there would not match, and the handler would stay attached.
			informationAction = () => ToggleInformation(viewer);
			plateAdapter.InformationPressed += informationAction;
		}

		private void UnregisterPlateEvents()
		{
			plateAdapter.ExitPressed -= OnExitPressed;
			plateAdapter.InformationPressed -= informationAction;
		}

		private void OnExitPressed()
		{
			ESceneMap.Value.VrLoadScene(EScene.Museum);
		}

		public void ChangeState(IssTourSceneState newState)
		{
			issTour.ChangeStateFadeToBlack(newState);
		}

		public void ChangeToState()
		{
			issTour.ChangeStateFadeToBlack(this);
		}
	}
	
}
