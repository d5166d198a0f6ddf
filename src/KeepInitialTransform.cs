/*
 * Pins the object to the world position and rotation it had in Awake, rewriting both every
 * LateUpdate to undo movement made earlier in the frame.
 */
using UnityEngine;
using BelmeZa;

public class KeepInitialTransform : UnityBehaviour
{
    private Vector3 initialPosition;
    private Quaternion initialRotation;

    void Awake()
    {
        this.initialPosition = this.transform.position;
        this.initialRotation = this.transform.rotation;
    }

    void LateUpdate()
    {
        this.transform.position = this.initialPosition;
        this.transform.rotation = this.initialRotation;
    }
}
