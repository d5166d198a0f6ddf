/*
 * Applies per-viewpoint settings when the AbstractViewpoint on the same object raises its
 * activation event. It enables the configured help source, reconfigures the scene's plate adapter
 * and selector, and applies a cardboard theme. Deactivation only disables the help source again.
 * Each Tristate field leaves a setting untouched (Ignore) or forces it to false or true. The plate
 * and selector are looked up in the scene on each activation rather than stored.
 */
using System;
using BelmeZa;
using UnityEngine;

public class ViewpointConfiguration : UnityBehaviour
{
	private enum Tristate
	{
		Ignore, False, True
	}
	
	[Serializable]
	private class HelpConfigurationClass
	{
		public TogglableHelpSource HelpSource;
	}

	[Serializable]
	private class PlateConfigurationClass
	{
		public bool ChangeTemplate;
		public Plate.Template Template;
		public bool ChangePlateType;
		public Plate.FloorPlateType plateType;
		public Tristate PlateVisibility;
		public Tristate SetUserDesiresPlateOnActivate;
	}

	[Serializable]
	private class SelectorConfigurationClass
	{
		public Tristate UseKdSelection;
		public Tristate UseConeSelection;
		public Tristate UseColliderSelection;
	}

	[SerializeField]
	private HelpConfigurationClass HelpConfiguration;

	[SerializeField]
	private PlateConfigurationClass PlateConfiguration;

	[SerializeField]
	private SelectorConfigurationClass SelectorConfiguration;

	[SerializeField]
	private CardboardTheme theme;

	private void Awake()
	{
		var viewpoint = GetComponent<AbstractViewpoint>();
		// Without an AbstractViewpoint on this object, nothing is subscribed and the component has
		// no effect.
		if (viewpoint)
		{
			viewpoint.ViewpointActivated += ViewpointOnViewpointActivated;
			viewpoint.ViewpointDeactivated += ViewpointOnViewpointDeactivated;
		}
	}

	private void ViewpointOnViewpointActivated(ViewpointActivatedArgs viewpointActivatedArgs)
	{
		ActivateHelpSource();
		ActivatePlate();
		ActivateSelector();
		SetCardboardTheme();
	}

	private void ActivateHelpSource()
	{
		if (HelpConfiguration.HelpSource)
		{
			HelpConfiguration.HelpSource.IsHelpUsable = true;
		}
	}

	private void ActivatePlate()
	{
		var plateAdapter = FindObjectOfType<Plate.PlateAdapter>();
		if (plateAdapter)
		{
			// The steps run in a fixed order: type, template, user desire, then visibility. A
			// template change also requires a non-null template.
			if (PlateConfiguration.ChangePlateType)
			{
				plateAdapter.ChangeFloorPlateType(PlateConfiguration.plateType);
			}
			if (PlateConfiguration.ChangeTemplate && PlateConfiguration.Template)
			{
				plateAdapter.Template = PlateConfiguration.Template;
			}
			if (PlateConfiguration.SetUserDesiresPlateOnActivate != Tristate.Ignore)
			{
				plateAdapter.SetUserDesiresPlate(PlateConfiguration.SetUserDesiresPlateOnActivate == Tristate.True);
			}
			if (PlateConfiguration.PlateVisibility != Tristate.Ignore)
			{
				// PlateVisibility True calls SetPlateState(true), False calls
				// SetPlateState(false), and Ignore skips the call.
				plateAdapter.SetPlateState(PlateConfiguration.PlateVisibility == Tristate.True);
			}
		}
	}

	private void ActivateSelector()
	{
		// If the scene has no Selector, the selector settings are skipped without notice.
		var selector = FindObjectOfType<Selector>();
		if (selector)
		{
			if (SelectorConfiguration.UseColliderSelection != Tristate.Ignore)
			{
				selector.ColliderSettings.UseThisAlgorithm = SelectorConfiguration.UseColliderSelection == Tristate.True;
			}
			if (SelectorConfiguration.UseConeSelection != Tristate.Ignore)
			{
				selector.ConeSettings.UseThisAlgorithm = SelectorConfiguration.UseConeSelection == Tristate.True;
			}
			if (SelectorConfiguration.UseKdSelection != Tristate.Ignore)
			{
				selector.KdSettings.UseThisAlgorithm = SelectorConfiguration.UseKdSelection == Tristate.True;
			}
		}
	}

	/// <summary>
	/// Plate, selector and theme changes are not reverted on deactivation.
	/// </summary>
	private void ViewpointOnViewpointDeactivated(ViewpointDeactivatedArgs viewpointDeactivatedArgs)
	{
		DeactivateHelpSource();
	}

	private void SetCardboardTheme()
	{
		// A null theme leaves the current cardboard settings unchanged.
		if (theme != null)
		{
			var cardboardThemeSetter = FindObjectOfType<CardboardThemeSetter>();
			if (cardboardThemeSetter)
			{
				cardboardThemeSetter.SetSettings(theme);
			}
		}
	}

	private void DeactivateHelpSource()
	{
		if (HelpConfiguration.HelpSource)
		{
			HelpConfiguration.HelpSource.IsHelpUsable = false;
		}
	}
}
