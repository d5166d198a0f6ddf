using UnityEngine;

/// <summary>
/// Shows a target's child overlays only while it is tracked. A temporary touch code unlock can be
/// converted when a relevant target is found.
/// </summary>
public class MelteViaTrackableEventHandler : MonoBehaviour, Vuforia.ITrackableEventHandler {
    private Vuforia.TrackableBehaviour mTrackableBehaviour;

    private bool _tracking;
    public bool tracking {
        get { return _tracking; }
    }

    void Start()
    {
        mTrackableBehaviour = GetComponent<Vuforia.TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
    }

    public void OnTrackableStateChanged(Vuforia.TrackableBehaviour.Status previousStatus, Vuforia.TrackableBehaviour.Status newStatus) {
        // DETECTED, TRACKED and EXTENDED_TRACKED count as found, and every other status, including
        // a lower-quality one, hides the overlays.
        if (newStatus == Vuforia.TrackableBehaviour.Status.DETECTED ||
            newStatus == Vuforia.TrackableBehaviour.Status.TRACKED ||
            newStatus == Vuforia.TrackableBehaviour.Status.EXTENDED_TRACKED) {
            OnTrackingFound();
        }
        else {
            OnTrackingLost();
        }
    }
    
    void OnTrackingFound() {
        _tracking = true;
        SetThingsEnabled(tracking);

        // We've just found a trackable. Hooray!

        if (SaveController.instance.IsTemporaryTCUnlock()) {
            if (SoftUnlockSettings.Instance.DoesTrackableUnlock( mTrackableBehaviour.TrackableName )) {
                Debug.Log("Relevant Trackable found");

                if (SoftUnlockSettings.Instance.ARScanDiceRoll()) {
                    Debug.Log("Trackable diceroll success");
                    SaveController.instance.ARConvertSoftUnlock();

                    MelteViaAnalytics.SetTouchcodeUserAttribute(MelteViaAnalytics.TouchcodeUnlockMode.SucceededTouchcodeScan);

                    MelteViaAnalytics.ReportEvent("soft_unlock.ar_scan.conversion");
                }
            }
            else if (SoftUnlockSettings.Instance.IsTrackableDemoReel( mTrackableBehaviour.TrackableName )) {
                
                MelteViaAnalytics.ReportEvent("soft_unlock.ar_scan.demo");
            }
            else {
                MelteViaAnalytics.ReportEvent("soft_unlock.ar_scan.other_app");
            }
        }

        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
    }

    void OnTrackingLost() {
        _tracking = false;
        SetThingsEnabled(tracking);

        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
    }

    /**
     * enable or disable a bunch of AR logic related to if we've locked to a recognized AR target.
     * optimally, this will be done on the lower layers of Unity, probably BaseVideoController itself, if possible.
     * That's because this is expensive to maintain if every single AR behavior
     * has to be done manually per-app. Better to target a single controller script or such.
     * */
    private void SetThingsEnabled(bool enabled) {
        // enable/disable all overlays attached to this target

        var rends = GetComponentsInChildren<Renderer>( true );

        foreach (var rend in rends) {
            rend.enabled = enabled;
        }

        var colliders = GetComponentsInChildren<Collider>( true );

        foreach (var col in colliders) {
            col.enabled = enabled;
        }

        var uiElements = GetComponentsInChildren<Canvas>( true );

        foreach (var col in uiElements) {
            col.enabled = enabled;
        }

        var lights = GetComponentsInChildren<Light>( true );

        foreach (var l in lights) {
            l.enabled = enabled;
        }
    }
}
