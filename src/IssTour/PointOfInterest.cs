/*
 * Information point for the ISS tour that, in Awake, makes its Lookat turn this transform toward
 * the Cardboard head, and on click shows its panel data at the clicking viewer's head rotation.
 */
using AllalorTools.Annotations;
using Museum;
using UnityEngine;

namespace IssTour
{
	public class PointOfInterest : InformationPoint
	{
		[SerializeField]
		[SerializationOptions (RequireNotNull = true, AutoInject = true)]
		private CardboardHead head;

		[SerializeField]
		[SerializationOptions (RequireNotNull = true)]
		private Lookat lookAt;

	    [UsedImplicitly]
		private void Awake()
		{
			lookAt.toRotate = transform;
			lookAt.lookAt = head.transform;
		}

		public override Optional<InputOverrider> OnInput(InteractionInfo interactionInfo)
		{
			var viewer = interactionInfo.Viewer.GetComponent<IssTourViewer>();

			infoPanel.Show(viewer.HeadRotation, informationPanelData, null);

			return new Optional<InputOverrider>();
		}
	}
	
}
