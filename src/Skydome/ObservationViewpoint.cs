/*
 * Lets the viewer observe the sky from a socket. Its position is the socket's world position, and
 * both the socket and the rotator are injected from child objects. On activation it raises the
 * base activated event, turns the viewer toward this object's own transform and switches the
 * skydome into the Observation state. Leaving it uses the fade transition, and it never returns an
 * input override.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Skydome
{
	public class ObservationViewpoint : Viewpoint
	{
		[UsedImplicitly]
		[SerializeField, SerializationOptions(RequireNotNull = true, AutoInject = true)]
		private Skydome skydome;

		[SerializeField, SerializationOptions(RequireNotNull = true, AutoInject = true)]
		private Observation ObservationState;
		
		[SerializeField, SerializationOptions(RequireNotNull = true, AutoInject = true)]
		private FadeTransition fadeTransition;
		
		[SerializeField, SerializationOptions(RequireNotNull = true, AutoInjectFromChildren = true)]
		private ViewpointRotator rotator;

		[SerializationOptions(RequireNotNull = true, AutoInjectFromChildren = true), SerializeField]
		private ViewpointSocket socket;

		private ConstellationItem currentConstellation;

		public override Vector3 Position
		{
			get { return socket.transform.position; }
		}

		public override ViewpointRotator Rotator
		{
			get { return rotator; }
		}

		public Transform LookAt
		{
			// This returns the viewpoint's own transform, not the socket's, so the viewer faces
			// this object's origin.
			get { return transform; }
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
			skydomeViewer.LookAt(LookAt);
			skydome.ChangeState(ObservationState, true);
		}
	}
}
