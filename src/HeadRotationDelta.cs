/*
 * Measures how far the Cardboard head rotated since the previous update, both as a quaternion and
 * as per-axis Euler differences. Start seeds the previous-frame values, and UpdateDelta then runs
 * each LateUpdate. When AutoUpdate is false, callers must run UpdateDelta themselves.
 */
using BelmeZa;
using UnityEngine;

public class HeadRotationDelta : UnityBehaviour
{
    LazyFindComponent<CardboardHead> head;

    Quaternion lastFrameQuaternion;
    Quaternion deltaQuaternion;

    Vector3 lastFrameEuler;
    Vector3 deltaEuler;

    public bool AutoUpdate { get; set; }

    public Quaternion DeltaQuaternion()
    {
        return deltaQuaternion;
    }

    public Vector3 DeltaEuler()
    {
        return deltaEuler;
    }

    void Awake()
    {
        // Identity means no rotation is reported before the first UpdateDelta.
        deltaQuaternion = Quaternion.identity;
        AutoUpdate = true;
    }

    void Start()
    {
        lastFrameQuaternion = head.Component.transform.rotation;
        lastFrameEuler = head.Component.transform.eulerAngles;
    }

    void LateUpdate()
    {
        if (AutoUpdate)
        {
            UpdateDelta();
        }
    }

    public void UpdateDelta()
    {
        // Multiplying by the inverse of last frame's rotation gives the world-space rotation that,
        // applied on the left, carries last frame's orientation to this one.
        deltaQuaternion = head.Component.transform.rotation * Quaternion.Inverse(lastFrameQuaternion);
        lastFrameQuaternion = head.Component.transform.rotation;

        deltaEuler = head.Component.transform.eulerAngles - lastFrameEuler;
        lastFrameEuler = head.Component.transform.eulerAngles;

        deltaEuler.x = new EulerAngle(deltaEuler.x).GetDegrees();
        deltaEuler.y = new EulerAngle(deltaEuler.y).GetDegrees();
        deltaEuler.z = new EulerAngle(deltaEuler.z).GetDegrees();
    }
}
