/*
 * Shows a hovered button's text on a central tooltip for behind and standing plates, and clears it
 * when hover is lost or the component is disabled. It subscribes to the plate adapter's hover
 * events in Awake and unsubscribes on destroy. UpdateRotation points the tooltip along the plate's
 * forward axis, using the head's up direction.
 */
using BelmeZa;
using UnityEngine;
using UnityEngine.UI;

namespace Plate
{
	public class CenterTooltip : UnityBehaviour
	{
		[SerializationOptions(AutoInject = true, RequireNotNull = true), SerializeField]
		private PlateAdapter plate;
		[SerializationOptions(RequireNotNull = true), SerializeField]
		private Text tooltip;
		
		private void OnButtonHovered(ButtonHoverEventArguments arguments)
		{
			// Floor-plate hovers are ignored here, but any hover loss still hides the tooltip.
			if (arguments.PlateType == FloorPlateType.BehindPlate || arguments.PlateType == FloorPlateType.StandingPlate)
			{
				tooltip.text = arguments.Text;
				tooltip.enabled = true;
			}
		}

		private void OnButtonHoverLost(ButtonHoverEventArguments arguments)
		{
			Hide();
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

		public void UpdateRotation(Transform head)
		{
			var rotation = Quaternion.LookRotation(plate.transform.forward, head.up);
			transform.rotation = rotation;
		}

		private void Awake()
		{
			plate.ButtonHovered += OnButtonHovered;
			plate.ButtonHoverLost += OnButtonHoverLost;
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			// The adapter may already be destroyed during teardown, so the Unity null check guards
			// the unsubscribe.
			if (plate)
			{
				plate.ButtonHovered -= OnButtonHovered;
				plate.ButtonHoverLost -= OnButtonHoverLost;
			}
		}
	}
}
