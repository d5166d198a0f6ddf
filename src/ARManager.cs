/*
 * Each frame, a ray is cast from the head camera's position along its forward direction to track
 * which ARMenuObject the gaze rests on. When the gazed object changes, the old one is
 * unhighlighted and the new one highlighted. A Cardboard trigger instead activates the tracked
 * object, forgets it and disables this component, so gaze tracking stops after one activation.
 */
using UnityEngine;

public class ARManager : BelmeZa.UnityBehaviour {

    public Camera m_HeadCam;
    /// <summary>
    /// Menu object under the gaze in the last handled frame; null when the ray hit nothing or hit a
    /// collider without an ARMenuObject.
    /// </summary>
    ARMenuObject mMenuObject;

    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
        UpdateGaze();
	}
    void UpdateGaze()
    {
        // The trigger is checked before raycasting, so a press acts on the object found in an
        // earlier frame.
        if (Cardboard.SDK.Triggered)
        {
            OnCardboardTriggered();
            return;
        }

        Transform lHeadTransform = m_HeadCam.transform;
        Ray lRay = new Ray(lHeadTransform.position, lHeadTransform.forward);

        RaycastHit lHitObject;
        // Hits farther than 1500 units count as no hit.
        if (Physics.Raycast(lRay, out lHitObject, 1500))
        {
            ARMenuObject lObject = lHitObject.collider.GetComponent<ARMenuObject>();

            if (lObject != mMenuObject)
            {
                if (lObject != null)
                {
                    if (lObject != mMenuObject && mMenuObject != null)
                    {
                        mMenuObject.Highlight(false);
                    }
                    lObject.Highlight(true);
                }
                else
                {
                    if (mMenuObject != null)
                    {
                        mMenuObject.Highlight(false);
                    }
                }
            }

            // Assigned even when null, so looking at a collider without an ARMenuObject clears the
            // selection.
            mMenuObject = lObject;
        }
        else
        {
            if (mMenuObject != null)
            {
                mMenuObject.Highlight(false);
                mMenuObject = null;
            }
        }
    }
    void OnCardboardTriggered()
    {
        if (mMenuObject != null)
        {
            mMenuObject.Activate();
            mMenuObject = null;
            // Only happens when an object was tracked; a trigger with nothing under the gaze keeps
            // this component running.
            enabled = false;
        }
    }
}
