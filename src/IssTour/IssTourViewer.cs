/*
 * Viewer for the ISS tour that exposes its information panel, moves through CardboardSurrogate,
 * turns the view toward a target through ExtraHeadRotation, and after the base LateUpdate snaps
 * its own position to the Cardboard position each frame.
 */
using AllalorTools.Annotations;
using UnityEngine;

namespace IssTour
{

	public class IssTourViewer : Viewer
	{
		[SerializationOptions (RequireNotNull = true)]
		[SerializeField] private ExtraHeadRotation extraHeadRotation;

		[SerializationOptions (RequireNotNull = true, AutoInject = true)]
		[SerializeField] private GenericInformationPanel infoPanel;
		public GenericInformationPanel InfoPanel { get { return infoPanel; }}

		public bool AllowInput{ get { return true; } }

		public void MoveTo(Vector3 position)
		{
			CardboardSurrogate.MoveCardboardTo(position);
		}

		public void LookAt(Transform target)
		{
			extraHeadRotation.MakeLookAt(target, cardboardHead.transform.position, true);
		}

		protected override void LateUpdate()
		{
			base.LateUpdate();
			transform.position = CardboardSurrogate.GetCardboardPosition();
		}

	}

}
