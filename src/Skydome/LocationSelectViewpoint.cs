/*
 * Lets the viewer pick a location in the skydome. While it is active, it listens to the viewer's
 * interaction input and rotates the examination helper by the viewer's rotation delta each update.
 * Activation subscribes OnInput and turns examination on, and deactivation unsubscribes and turns
 * it off, so the two must stay paired or the handler keeps firing after the viewer leaves. Any
 * input commits the location on the LocationSelect state, asks the viewer's current viewpoint to
 * move to the observation viewpoint, turns examination off and plays the travel sound. Leaving
 * this viewpoint goes through the fade transition.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Skydome
{
	public class LocationSelectViewpoint : Viewpoint
	{
		[UsedImplicitly]
		[SerializationOptions(RequireNotNull = true, AutoInject = true), SerializeField]
		private Skydome skydome;

		[SerializationOptions(RequireNotNull = true, AutoInject = true), SerializeField]
		private LocationSelect locationSelectState;

		[SerializationOptions(RequireNotNull = true), SerializeField]
		private ViewpointRotator rotator;

		[SerializationOptions(RequireNotNull = true), SerializeField]
		private ViewpointSocket socket;

		[SerializationOptions(RequireNotNull = true, AutoInject = true), SerializeField]
		private FadeTransition fadeTransition;

		[SerializationOptions(RequireNotNull = true, AutoInject = true), SerializeField]
		private ObservationViewpoint observationViewpoint;

		/// <summary>
		/// Created in code per instance rather than serialized; activation turns its state on, and
		/// input and deactivation turn it off.
		/// </summary>
		private readonly ExaminableViewpoint examination = new ExaminableViewpoint();

		public override Vector3 Position
		{
			get { return socket.transform.position; }
		}

		public override ViewpointRotator Rotator
		{
			get { return rotator; }
		}

		public override void TransitionToViewpoint(SkydomeViewer skydomeViewer, Viewpoint otherViewpoint)
		{
			fadeTransition.Setup(skydomeViewer, this, otherViewpoint);
		}

		[UsedImplicitly]
		public override Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo)
		{
			return GetOverridingInteractable();
		}

		private Optional<InputOverrider> GetOverridingInteractable()
		{
			return Optional.Empty<InputOverrider>();
		}

		public override void OnActivate(SkydomeViewer skydomeViewer, ViewpointTransition transition)
		{
			base.OnActivate(skydomeViewer, transition);
			skydomeViewer.Interaction.OnInput += OnInput;
			ResetPosition(skydomeViewer);
			examination.SetState(true);
		}

		private void OnInput(InteractionInfo interactionInfo)
		{
			locationSelectState.SetLocation();
			// The viewer comes from the object that produced the input, not from the viewer passed
			// to OnActivate.
			var currentSkyDomeViewer = interactionInfo.Viewer.GetComponent<SkydomeViewer>();
			currentSkyDomeViewer.CurrentViewpoint.TransitionToViewpoint(currentSkyDomeViewer, observationViewpoint);
			examination.SetState(false);
			SkydomeSounds.PlayTravelSound();
		}

		public override void OnDeactivate(SkydomeViewer skydomeViewer)
		{
			base.OnDeactivate(skydomeViewer);
			skydomeViewer.Interaction.OnInput -= OnInput;
			examination.SetState(false);
		}

		private void ResetPosition(SkydomeViewer skydomeViewer)
		{
		}

		public override void UpdateSelectedViewpoint(SkydomeViewer skydomeViewer)
		{
			// Runs each update while this viewpoint is selected, using the viewer's per-update
			// RotationDelta as the rotation amount.
			examination.RotateRotator(skydomeViewer, this, skydomeViewer.RotationDelta);
		}
	}
}
