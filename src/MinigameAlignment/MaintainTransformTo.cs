/*
 * Makes the object keep the pose it had relative to newParent at Awake without being that object's
 * child. Awake briefly reparents to record the local pose. Update reparents, reapplies that pose
 * and puts the original parent back. Keeping world position on each reparent means only the
 * reapplied local values move the object.
 */
namespace MinigameAlignment
{
	using BelmeZa;
	using UnityEngine;

public class MaintainTransformTo : UnityBehaviour
{
	[SerializeField]
	[SerializationOptions(RequireNotNull = true)]
	public Transform newParent;
	private Vector3 startPosition;
	private Quaternion startRotation;

	void Update()
	{
		var prevParent = transform.parent;
		transform.SetParent(newParent, true);
		transform.localPosition = startPosition;
		transform.localRotation = startRotation;
		transform.SetParent(prevParent, true);
	}

	 void Awake()
	{
		var prevParent = transform.parent;
		transform.SetParent(newParent, true);
		startPosition = transform.localPosition;
		startRotation = transform.localRotation;
		transform.SetParent(prevParent, true);
	}
}
}
