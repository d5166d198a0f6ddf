using UnityEngine;

public static class TransformUtil
{
    /// <summary>
    /// Aims at the target, then adds an Euler offset, e.g. (0,180,0) to face away.
    /// </summary>
    public static void LookAt(Transform transform, Transform lookatTarget, Vector3 angleOffset)
    {
        transform.transform.LookAt(lookatTarget.transform);

        Vector3 angle = transform.transform.eulerAngles;
        angle += angleOffset;

        transform.transform.rotation = Quaternion.Euler(angle);
    }

    /// <summary>
    /// Returned value is between -1 and +1
    /// 1 means that the transform is facing the position directly. -1 means it is facing directly away from it
    /// </summary>
    public static float TransformPositionDot(this Transform transform, Vector3 position)
    {
        // Assumes the position differs from the transform; an equal position gives a zero
        // direction and a dot of 0.
        Vector3 forward = transform.forward.normalized;
        Vector3 directionToTarget = (position - transform.position).normalized;
        float dot = Vector3.Dot(forward, directionToTarget);

        return dot;
    }
}
