/*
 * Each Update sets objectToRotate's rotation from the Euler angles of objectToMatch. Selected axes
 * take the target's angle, unselected axes take zero, and the angles this object had in Awake are
 * added on top.
 */
using UnityEngine;
using BelmeZa;

public class MatchRotation : UnityBehaviour
{
    [SerializeField]
    [SerializationOptions(RequireNotNull = true)]
    private Transform objectToMatch;

    [SerializationOptions(RequireNotNull = true)]
    [SerializeField]
    private Transform objectToRotate;

    [SerializeField]
    private bool matchX;
    [SerializeField]
    private bool matchY;
    [SerializeField]
    private bool matchZ;

    private Vector3 startAngle;

    void Awake()
    {
        startAngle = transform.eulerAngles;
    }

    void Update ()
    {
	    Vector3 target = objectToMatch.eulerAngles;
        Vector3 source = Vector3.zero;

        if (matchX)
        {
            source.x = target.x;
        }
        if (matchY)
        {
            source.y = target.y;
        }
        if (matchZ)
        {
            source.z = target.z;
        }

        
        // Example: with only matchY set, target (30,90,0) and start (0,10,0), the result is
        // Euler(0,100,0).
        objectToRotate.rotation = Quaternion.Euler(source + startAngle);
	}
}
