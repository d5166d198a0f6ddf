/*
 * Base for skydome viewpoints, which also serve as input overriders that always refuse Cardboard
 * input. OnActivate and OnDeactivate raise the parent class's activated and deactivated events, so
 * overrides must call base. The other hooks default to doing nothing or to returning no override.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Skydome
{
	public abstract class Viewpoint : AbstractViewpoint, InputOverrider
	{
		bool InputOverrider.AllowCardboardInput
		{
			get { return false; }
		}

		public abstract Vector3 Position { get; }
		public abstract ViewpointRotator Rotator { get; }

		public virtual Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo)
		{
			return Optional.Empty<InputOverrider>();
		}

		public virtual void OnActivate(SkydomeViewer skydomeViewer, ViewpointTransition transition)
		{
			InvokeViewpointActivated();
		}

		public virtual void OnDeactivate(SkydomeViewer skydomeViewer)
		{
			InvokeViewpointDeactivated();
		}

		[UsedImplicitly]
		public virtual void UpdateSelectedViewpoint(SkydomeViewer skydomeViewer)
		{
		}

		[UsedImplicitly]
		public virtual void TransitionToViewpoint(SkydomeViewer skydomeViewer, Viewpoint otherViewpoint)
		{
		}
	}
}
