/*
 * Button whose fully transparent image pixels ignore clicks through a near-zero alpha hit
 * threshold.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Plate
{
	[RequireComponent(typeof (Image))]
	public class AlphaButton : Button
	{
		protected override void Start()
		{
			base.Start();
			GetComponent<Image>().eventAlphaThreshold = 0.0000001f;
		}
	}
}
