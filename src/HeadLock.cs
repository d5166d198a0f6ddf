/*
 * While a lock is active, each LateUpdate turns the Cardboard head to face a chosen transform and
 * keeps only its tracked roll. Before that override it records the tracked local rotation as Euler
 * angles and as a quaternion, which the two properties expose.
 */
using BelmeZa;
using UnityEngine;

public class HeadLock : UnityBehaviour
{
    [SerializationOptions(AutoInject = true, RequireNotNull = true)]
    [SerializeField]
    private CardboardHead head;

    Transform lockTransform;
    bool isXyLocked;
    Vector3 storedEuler;
    Quaternion storedQuaternion;

    public Vector3 StoredEulerAngles
    {
        get { return EulerAngle.NormalizeVector(storedEuler); }
    }

    public Quaternion StoredQuaternion
    {
        get { return storedQuaternion; }
    }

    /// <summary>
    /// Passing false keeps the previous lockTransform; only true replaces it.
    /// </summary>
    public void SetLockXyState(Transform lockTarget, bool state)
    {
        isXyLocked = state;
        
        if (state)
        {
            lockTransform = lockTarget;
        }
    }

    void LateUpdate()
    {
        if (isXyLocked)
        {
            storedEuler = head.transform.localEulerAngles;
            storedQuaternion = head.transform.localRotation;

            // Roll is read before LookAt replaces the rotation, then put back about the head's own
            // forward axis.
            var zRotation = head.transform.localEulerAngles.z;
            var offset = Quaternion.Euler(0, 0, zRotation);
            head.transform.LookAt(lockTransform);
            head.transform.rotation = head.transform.rotation * offset;
        }
    }
}
