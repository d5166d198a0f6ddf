/*
 * Lets a FixedJoint be rebuilt after it breaks. Start copies the connected body and the break
 * limits of any joint present, and Restore adds a new joint with those settings if the original
 * existed and none is present now. Start must run before Restore, or nothing is recreated.
 */
namespace MinigameAlignment
{
	using BelmeZa;
	using UnityEngine;

public class FixedJointRestore : UnityBehaviour
{
	private bool hasFixedJoint;
	private Rigidbody connectedBody;
	private float breakForce;
	private float breakTorque;
	private Vector3 anchor;

	public void Restore()
	{
		// A joint that is still present is left untouched, so repeated calls add no duplicates.
		if (hasFixedJoint && !GetComponent<FixedJoint>())
		{
			var fixedJoint = gameObject.AddComponent<FixedJoint>();
			fixedJoint.connectedBody = connectedBody;
			fixedJoint.breakForce = breakForce;
			fixedJoint.breakTorque = breakTorque;
		}
	}
	
	private void Start()
	{
		var fixedJoint = GetComponent<FixedJoint>();
		if (fixedJoint)
		{
			hasFixedJoint = true;
			connectedBody = fixedJoint.connectedBody;
			breakForce = fixedJoint.breakForce;
			breakTorque = fixedJoint.breakTorque;
		}
	}
}
}
