/*
 * Reports how far the transform has moved since the previous LateUpdate, which stores the position
 * after the frame's Update calls have run.
 */
using UnityEngine;

public class DeltaPosition : BelmeZa.UnityBehaviour
{
    private Vector3 lastFrame;

    void Start()
    {
        lastFrame = transform.position;
    }

	void LateUpdate ()
	{
	    lastFrame = transform.position;
	}

    public Vector3 Delta
    {
        get
        {
            return transform.position - lastFrame;
        }
    }
}
