/*
 * Holds serialized references to a scrollbar, its handle image and two colours; its per-frame
 * Update method has an empty body.
 */
using BelmeZa;
using UnityEngine;
using UnityEngine.UI;

namespace MinigameAlignment
{
	public class PowerMeter : UnityBehaviour
	{
		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private Scrollbar scrollbar;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private Image handleImage;

		[SerializeField]
		private Color noSpeedColor;

		[SerializeField]
		private Color fullSpeedColor;

		private void Update()
		{
		}
	}
}
