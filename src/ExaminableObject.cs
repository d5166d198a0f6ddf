/*
 * Rotates an examined model and holds the viewer at its socket, but only while examination is
 * enabled, which Toggle flips. The one-argument UpdateExamine multiplies the head rotation delta
 * onto the rotator's current rotation, so each call adds that delta to whatever rotation is
 * already there. The two-argument form sets an explicit rotation instead.
 */
using BelmeZa;
using UnityEngine;

public class ExaminableObject : UnityBehaviour {

    [SerializeField]
    [SerializationOptions(RequireNotNull = true)]
    private Transform rotator;

    [SerializeField]
    [SerializationOptions(RequireNotNull = true)]
    private Transform socket;

    [SerializeField]
    [SerializationOptions(RequireNotNull = true)]
    private HeadRotationDelta delta;

    [SerializeField]
    private bool isExaminationEnabled;

    public void Toggle()
    {
        isExaminationEnabled = !isExaminationEnabled;
    }

    public bool IsExaminationEnabled()
    {
        return isExaminationEnabled;
    }

    public Vector3 SocketPosition {
        get { return socket.transform.position; }
    }

    public Quaternion RotatorRotation {
        get { return rotator.transform.rotation; }
        set { rotator.transform.rotation = value; }
    }

    public void UpdateExamine(Transform viewer)
    {
        UpdateExamine(viewer, delta.DeltaQuaternion()*rotator.transform.rotation);
    }

    public void UpdateExamine(Transform viewer, Quaternion rotation)
    {
        // When examination is disabled, neither the rotator nor the viewer is touched, so a caller
        // can run this every update without checking the flag first.
        if (isExaminationEnabled)
        {
            rotator.transform.rotation = rotation;
            viewer.transform.position = socket.transform.position;
        }
    }
}
