/*
 * Draws a filled editor gizmo cube of the serialized color and edge length, centered on this
 * object's position.
 */
using UnityEngine;
using BelmeZa;

public class DrawGizmoBox : BelmeZa.UnityBehaviour
{
    [SerializeField]
    private Color color;
    [SerializeField]
    private float boxSize;

    void OnDrawGizmos()
    {
        Gizmos.color = color;
        Gizmos.DrawCube(transform.position, Vector3.one * boxSize);
    }
}
