/*
 * Each frame turns toRotate to face lookAt, then puts back the previous Euler angle on every
 * constrained axis and adds offsetY to the Y angle before writing the rotation.
 */
using UnityEngine;

 public class Lookat : MonoBehaviour
 {
    public bool constraintX;
    public bool constraintY;
    public bool constraintZ;
    public float offsetY;
    public Transform toRotate;
    public Transform lookAt;
    
    void Update ()
    {
        ApplyLookAt();
    }

    public void ApplyLookAt()
    {
        Vector3 origRotation = MakeLookAtTarget();
        Vector3 newRotation = ConstraintRotation(origRotation);
        newRotation = AddOffsets(newRotation);
        toRotate.transform.rotation = Quaternion.Euler(newRotation);
    }

    private Vector3 MakeLookAtTarget()
    {
        Vector3 origRotation = toRotate.transform.eulerAngles;
        toRotate.transform.LookAt(lookAt);
        return origRotation;
    }

    private Vector3 ConstraintRotation(Vector3 oldRotation)
    {
        Vector3 newRotation = toRotate.transform.eulerAngles;
        if (constraintX)
        {
            newRotation.x = oldRotation.x;
        }
        if (constraintY)
        {
            // offsetY is subtracted here because AddOffsets adds it back, so a constrained Y ends
            // equal to its previous value, while an unconstrained Y ends as the look angle plus
            // offsetY.
            newRotation.y = oldRotation.y - offsetY;
        }
        if (constraintZ)
        {
            newRotation.z = oldRotation.z;
        }
        return newRotation;
    }

    private Vector3 AddOffsets(Vector3 newRotation)
    {
        newRotation.y += offsetY;
        return newRotation;
    }
 }
