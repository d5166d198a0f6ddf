/*
 * Turns this object to face a target about the vertical axis only, discarding the pitch and roll
 * from LookAt.
 */
using BelmeZa;
using UnityEngine;

public class ViewpointRotator : UnityBehaviour
{
	public void AlignWithViewer(Transform lookAtTarget)
	{
		transform.LookAt(lookAtTarget);
		var rotator = transform.eulerAngles;
		rotator.x = 0;
		rotator.z = 0;
		transform.rotation = Quaternion.Euler(rotator);
	}
}
