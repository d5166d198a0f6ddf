/*
 * Draws an editor gizmo line of the set length along the object's forward direction, in the
 * configured colour.
 */
using BelmeZa;
using UnityEngine;

public class ViewDirectionGizmo : UnityBehaviour
{
	[SerializeField]
	private Color color;
	[SerializeField]
	private float length;

	private void OnDrawGizmos()
	{
		Gizmos.color = color;
		Gizmos.DrawLine(transform.position, transform.position + transform.rotation * Vector3.forward * length);
	}
}
