/*
 * Spins this object at rotVector degrees per second on each axis, independent of frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class RotateMe : MonoBehaviour
{
    public Vector3 rotVector;

    public RotateMe()
    {
    }

    public virtual void Update()
    {
        transform.Rotate(rotVector*Time.deltaTime);
    }
    
    /// Void Main 
    public virtual void Main()
    {
    }
}
