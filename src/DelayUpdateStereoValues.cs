/*
 * Waits one frame after Start, then asks the first StereoController found in the scene to update
 * its stereo values.
 */
using UnityEngine;
using System.Collections;

public class DelayUpdateStereoValues : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(DelayUpdate());
	}

    IEnumerator DelayUpdate()
    {
        yield return null;
        UpdateStereo();    
    }

    void UpdateStereo()
    {
        StereoController sc = FindObjectOfType<StereoController>();
        sc.UpdateStereoValues();
    }
}
