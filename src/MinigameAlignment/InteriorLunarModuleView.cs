/*
 * Positions the player's camera rig inside the module. StartGoingDown places the rig at
 * viewerPosition, faces it toward lookAt and sets the extra head rotation. UpdateView then keeps
 * the rig at viewerPosition each frame and leaves its orientation alone.
 */
namespace MinigameAlignment
{
	using BelmeZa;
	using UnityEngine;

public class InteriorLunarModuleView : UnityBehaviour
{
	[SerializationOptions(AutoInject = true, RequireNotNull = true)]
	[SerializeField]
	private ExtraHeadRotation extraHeadRotation;
    [SerializeField]
    [SerializationOptions(AutoInject = true, RequireNotNull = true)]
    private CardboardSurrogate CardboardSurrogate;
    [SerializeField]
	[SerializationOptions(RequireNotNull = true)]
	private Transform viewerPosition;
	[SerializationOptions(RequireNotNull = true)]
	[SerializeField]
	private Transform lookAt;

	public void StartGoingDown(InteriorLunarModule module)
	{
        CardboardSurrogate.MoveCardboardTo(viewerPosition.position);
        CardboardSurrogate.MakeCardboardLookAt(lookAt);
        // Keeps only the yaw that the look-at produced, so the rig stays level.
        CardboardSurrogate.SetCardboardRotation(Quaternion.Euler(0, CardboardSurrogate.transform.eulerAngles.y, 0));
		extraHeadRotation.MakeLookAt(lookAt, viewerPosition.transform.position, true);
	}

	public void UpdateView(InteriorLunarModule module)
	{
        CardboardSurrogate.MoveCardboardTo(viewerPosition.transform.position);
	}
}
}
