/*
 * Inserts a parent transform above the Cardboard head so that extra yaw, and optionally pitch, can
 * be layered over the tracked head pose. Start reparents the head under this object and offsets
 * the head's starting orientation. MakeLookAt later turns this parent so the head faces a target.
 * SetRotation flattens each result by zeroing roll and, when asked, pitch.
 */
using UnityEngine;

public class ExtraHeadRotation : MonoBehaviour
{
    [SerializationOptions(AutoInject = true, RequireNotNull = true)]
    [SerializeField]
    private CardboardHead head;

    /// <summary>
    /// Moves the head to headPosition at the target's height so LookAt aims level. It then measures
    /// the rotation LookAt applied, adds that change to this parent and puts the head back at its
    /// saved world position.
    /// </summary>
    public void MakeLookAt(Transform target, Vector3 headPosition, bool removeX = true)
    {
        var newPos = head.transform.position;

        headPosition.y = target.transform.position.y;
        head.transform.position = headPosition;

        var originalRotation = head.transform.rotation;

        head.transform.LookAt(target);

        var referenceRotation = head.transform.rotation;

        var rotationChange = referenceRotation * Quaternion.Inverse(originalRotation);

        this.transform.rotation = rotationChange * this.transform.rotation;

        SetRotation(this.transform.rotation, removeX);

        head.transform.position = newPos;
    }

    void Start()
    {
        // This object takes the head's old parent before the head is parented under it, then sits
        // at that parent's origin.
        transform.parent = head.transform.parent;
        head.transform.parent = transform;
        transform.localPosition = Vector3.zero;

        head.transform.localRotation = Cardboard.SDK.HeadPose.Orientation;

        // Setting this parent to the inverse of the tracked orientation, with roll and pitch
        // dropped, offsets the yaw the head had at start.
        SetRotation(Quaternion.Inverse(head.transform.localRotation), true);

        head.transform.localPosition = Vector3.zero;
    }

    void SetRotation(Quaternion rotation, bool removeX)
    {
        var euler = rotation.eulerAngles;

        if (removeX)
        {
            euler.x = 0.0f;
        }

        euler.z = 0.0f;

        transform.rotation = Quaternion.Euler(euler);
    }
}
