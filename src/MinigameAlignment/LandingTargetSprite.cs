/*
 * Keeps this UI element over the landing target, using the panel's conversion from world position
 * to the element's local position.
 */
namespace MinigameAlignment
{
	using BelmeZa;
	using UnityEngine;

public class LandingTargetSprite : UnityBehaviour
{
	[SerializationOptions(RequireNotNull = true)]
	[SerializeField]
	private LandingTarget landingTarget;
	[SerializationOptions(AutoInject = true, RequireNotNull = true)]
	[SerializeField]
	private AlignmentPositionPanel positionPanel;

	[SerializeField]
	[SerializationOptions(RequireNotNull = true)]
	private UnityEngine.UI.Image image;

	private void Update()
	{
		// Recomputed each frame, so the marker follows the target if it moves.
		var positionAbove = positionPanel.WorldPositionToLocal(landingTarget.transform.position);
		transform.localPosition = positionAbove;
	}
}
}
