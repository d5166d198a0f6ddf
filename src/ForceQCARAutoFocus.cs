/*
 * Sets the Vuforia camera to continuous autofocus once Vuforia reports it has started, and again
 * whenever the application resumes from pause.
 */
using UnityEngine;
using Vuforia;

public class ForceQCARAutoFocus : MonoBehaviour {


	// Use this for initialization
	void Start () {
        VuforiaBehaviour vb = FindObjectOfType<VuforiaBehaviour>();
        vb.RegisterVuforiaStartedCallback(MyVuforiaStarted);
    }

    /// <summary>
    /// Called when Vuforia is started
    /// </summary>
    private void MyVuforiaStarted()
    {
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
    }

    private void OnApplicationPause(bool pause)
    {
        // Runs only on resume; pausing leaves the focus mode alone.
        if (!pause)
        {
            CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
        }
    }
}
