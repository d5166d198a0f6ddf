/*
 * Sets a uniform scale proportional to distance from a reference transform, on Start and on each
 * Refresh.
 */
using UnityEngine;

public class ScaleByDistance : MonoBehaviour {

	public Transform inReferenceToPosition;
	public float referenceDistance = 1.0f;
	public float referenceScale = 1.0f;

	// Use this for initialization
	void Start ()
	{
        Refresh();
	}

	public void Refresh()
	{
        float dist = Vector3.Distance(inReferenceToPosition.position, transform.position);
		// E.g. distance 4, referenceScale 1 and referenceDistance 2 give scale 2.
		float scale = dist * (referenceScale / referenceDistance);
        transform.localScale = new Vector3(scale, scale, scale);
	}
}
