/*
 * Keeps this UI element over the tracked transform, using the panel's conversion from world
 * position to the element's local position each frame.
 */
namespace MinigameAlignment
{
using BelmeZa;
using UnityEngine;
using UnityEngine.UI;

public class LunarModulePositionSprite : UnityBehaviour 
{
	[SerializationOptions(RequireNotNull = true)]
	[SerializeField]
	private Transform transformToTrack;
	[SerializeField]
	[SerializationOptions(AutoInject = true, RequireNotNull = true)]
	private AlignmentPositionPanel positionPanel;
	private LazyComponent<RawImage> image = new LazyComponent<RawImage>();

	void Update()
	{
		var positionAbove = positionPanel.WorldPositionToLocal(transformToTrack.transform.position);
		transform.localPosition = positionAbove;
	}
}
}
