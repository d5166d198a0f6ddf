/*
 * Shows hover text for one button slot on floor plates. It reacts only to hover events whose index
 * matches buttonIndex, and it hides on a matching hover loss or when disabled. Subscriptions are
 * made in Awake and removed on destroy if the adapter still exists.
 */
using BelmeZa;
using UnityEngine;
using UnityEngine.UI;

namespace Plate
{
	public class LateralTooltip : UnityBehaviour
	{
		[SerializationOptions(AutoInject = true, RequireNotNull = true), SerializeField]
		private PlateAdapter plate;
		[SerializationOptions(RequireNotNull = true), SerializeField]
		private Text tooltip;
		[SerializeField]
		private int buttonIndex;

		private void OnButtonHovered(ButtonHoverEventArguments arguments)
		{
			if (arguments.Index == buttonIndex && arguments.PlateType == FloorPlateType.FloorPlate)
			{
				tooltip.text = arguments.Text;
				tooltip.enabled = true;
			}
		}

		private void OnButtonHoverLost(ButtonHoverEventArguments arguments)
		{
			// Hover loss checks only the index, not the plate type, so it clears the slot whatever
			// plate type raised it.
			if (arguments.Index == buttonIndex)
			{
				Hide();
			}
		}

		private void OnDisable()
		{
			Hide();
		}

		private void Hide()
		{
			tooltip.text = string.Empty;
			tooltip.enabled = false;
		}

		private void Awake()
		{
			plate.ButtonHovered += OnButtonHovered;
			plate.ButtonHoverLost += OnButtonHoverLost;
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			if (plate)
			{
				plate.ButtonHovered -= OnButtonHovered;
				plate.ButtonHoverLost -= OnButtonHoverLost;
			}
		}
	}
}
