/*
 * Represents one body in the solar system view. Orbital values come straight from its settings
 * asset, while scale, time dilatation, selectability and visibility go through the sampler, which
 * picks the settings for the current view mode. Its selection group supplies the main body and
 * group membership. Input on the body is redirected to the viewpoint of the body the viewer is
 * attached to. Hovering shows the body's title as a tooltip and tints its material. In Awake it
 * picks a random orbit rotation and subscribes to view mode changes, which switch its own active
 * state.
 */
using BelmeZa;
using JetBrains.Annotations;
using UnityEngine;

namespace SolarSystem
{
	public class CelestialBody : UnityBehaviour, InputOverrider, Selectable, InformationPanelDataContainer
	{
		[UsedImplicitly, SerializeField]
		private CelestialBody parent;

		[UsedImplicitly, SerializationOptions(RequireNotNull = true), SerializeField]
		private CelestialBodySettings settings;

		[UsedImplicitly, SerializationOptions(RequireNotNull = true), SerializeField]
		private CelestialBodySettingsSampler sampler;

		[SerializationOptions(RequireNotNull = true), SerializeField]
		private CelestialBodySelectionGroup group;

		[SerializationOptions(RequireNotNull = true), SerializeField]
		private ViewpointSocket socket;
		
		[SerializationOptions(RequireNotNull = true), SerializeField]
		private ViewpointRotator rotator;

		[SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private ViewMode viewMode;

		[SerializeField, SerializationOptions(RequireNotNull = true, AutoInjectFromChildren = true)]
		private Renderer bodyRenderer;

		[SerializeField, SerializationOptions(RequireNotNull = true)]
		private Color hoverColor;

		/// <summary>
		/// An angle in degrees from 0 to 360, picked once in Awake.
		/// </summary>
		private float randomBodyRotation = 0.0f;

		bool InputOverrider.AllowCardboardInput
		{
			get { return false; }
		}

		public InformationPanelData InformationPanelData
		{
			get { return settings.InformationPanelData; }
		}

		public float AxialTiltDegrees
		{
			get { return settings.OrbitalSettings.AxialTiltDegrees; }
		}

		public Hours AxialRotationPeriodHours
		{
			get { return settings.OrbitalSettings.AxialRotationPeriodHours; }
		}

		public float Eccentricity
		{
			get { return settings.OrbitalSettings.Eccentricity; }
		}

		public Days OrbitTimeDays
		{
			get { return settings.OrbitalSettings.LengthOfYearDays; }
		}

		public float OrbitInclination
		{
			get { return settings.OrbitalSettings.OrbitInclination; }
		}

		public float OrbitYaw
		{
			get { return settings.OrbitalSettings.OrbitYaw; }
		}

		public float OrbitScale
		{
			// These values are recomputed on every read, because the sampler picks the settings
			// from whatever view mode is current.
			get { return sampler.GetOrbitScale(this, settings); }
		}

		public float BodyScale
		{
			get { return sampler.GetBodyScale(this, settings); }
		}

		public float AxialRotationTimeDilatation
		{
			get { return sampler.GetAxialTimeDilatation(this, settings); }
		}

		public float OrbitTimeDilatation
		{
			get { return sampler.GetOrbitTimeDiltation(this, settings); }
		}

		public bool OrbitVisibleInOverview
		{
			get { return settings.ViewSettings.OrbitVisibleInOverview; }
		}

		public bool OrbitVisibleWhenGroupSelected
		{
			get { return settings.ViewSettings.OrbitVisibleWhenGroupSelected; }
		}

		public Optional<CelestialBody> Parent
		{
			get { return new Optional<CelestialBody>(parent); }
		}

		public ViewpointSocket Socket
		{
			get { return socket; }
		}

		public ViewpointRotator Rotator
		{
			get { return rotator; }
		}

		public bool IsInSameGroupAs(CelestialBody body)
		{
			return group.IsWithinGroup(body);
		}

		public CelestialBody MainBody
		{
			get { return group.MainBody; }
		}

		public float RandomBodyRotation
		{
			get { return randomBodyRotation; }
		}

		public bool AddParentAxialRotation
		{
			get { return settings.OrbitalSettings.AddParentAxialRotation; }
		}

		public void SelectGroup()
		{
			group.SelectGroup();
		}

		public Optional<InputOverrider> OnInput(InteractionInfo interactionInfo)
		{
			var solarSystemViewer = interactionInfo.Viewer.GetComponent<SolarSystemViewer>();
			// The viewpoint comes from the body the viewer is attached to, not from this body, so
			// input on any body is handled by the current body's viewpoint.
			var viewpoint = Viewpoint.GetCelestialBodyViewpoint(solarSystemViewer.AttachedCelestialBody);
			return viewpoint.RedirectInput(interactionInfo);
		}

		public Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo)
		{
			return Optional.Empty<InputOverrider>();
		}

		public void OnHover(InteractionInfo interactionInfo)
		{
			var solarSystemViewer = interactionInfo.Viewer.GetComponent<SolarSystemViewer>();
			Highlight(solarSystemViewer, ShouldHighlightOnHover(solarSystemViewer));
		}

		public void Highlight(SolarSystemViewer viewer, bool isHighlighted)
		{
			// An empty string clears the tooltip, and the overlay returns to black when the
			// highlight is off.
			viewer.SetTooltip(isHighlighted ? settings.InformationPanelData.Title : string.Empty);
			// Reading renderer.material gives this renderer its own material instance, so the tint
			// does not spread to other bodies that share the material.
			bodyRenderer.material.SetColor("_ColorOverlay", isHighlighted ? hoverColor : Color.black);
		}

		public void OnHoverLost(InteractionInfo interactionInfo)
		{
			var solarSystemViewer = interactionInfo.Viewer.GetComponent<SolarSystemViewer>();
			Highlight(solarSystemViewer, false);
		}

		/// <summary>
		/// The highlight is off while the viewer blocks input, and off for the body the viewer sits
		/// at in a planet viewpoint; every other case highlights.
		/// </summary>
		private bool ShouldHighlightOnHover(SolarSystemViewer viewer)
		{
			if (!viewer.AllowInput)
			{
				return false;
			}

			var currentPlanetViewpoint = viewer.CurrentViewpoint as PlanetViewpoint;
			if (currentPlanetViewpoint != null)
			{
				return currentPlanetViewpoint.AttachedCelestialBody != this;
			}

			return true;
		}

		public bool IsSelectable
		{
			get { return sampler.GetIsSelectable(this, settings); }
		}

		public Vector3 Position
		{
			get { return transform.position; }
		}

		protected void Awake()
		{
			RotateOrbitRandom();
			gameObject.AddComponent<FxAtmosphere>();
			// The handler is attached to the ViewMode rather than to this object, so it still
			// fires while this object is inactive, and a hidden body can be shown again.
			viewMode.ViewModeChanged += ViewModeOnViewModeChanged;
		}

		private void ViewModeOnViewModeChanged(ViewMode viewMode)
		{
			// A body whose current settings mark it invisible is deactivated until a later view
			// mode change makes it visible again.
			var visibility = sampler.GetVisibility(this, settings);
			gameObject.SetActive(visibility);
		}

		private void RotateOrbitRandom()
		{
			randomBodyRotation = Random.Range(0f, 360f);
		}
	}
}
