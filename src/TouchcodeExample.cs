/*
 * Demo that shows scan progress in a Text field. OnEnable subscribes to TouchDecode's static
 * events and OnDisable removes the handlers, and each event moves a small state machine whose
 * state is written out as a message. Buttons can clear the text or start the decoder.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchcodeExample : MonoBehaviour
{
    public Text textfield;

    private enum ScanState
    {
        start,
        scanning,
        success,
        failed
    }

    /// <summary>
    /// Starts as start, the enum's default, so an initial capture leaves the text unchanged.
    /// </summary>
    private ScanState currentState;
    private string result;

    // MonoBehaviour
    void OnEnable()
    {
        TouchDecode.OnCapturedTouchCode += capturedTouchCode;
        TouchDecode.OnChangedTouchCode += changedTouchCode;
        TouchDecode.OnLostTouchCode += lostTouchCode;
        TouchDecode.OnDidReceiveSafeResult += didReceiveSafeResult;
    }

    void OnDisable()
    {
        TouchDecode.OnCapturedTouchCode -= capturedTouchCode;
        TouchDecode.OnChangedTouchCode -= changedTouchCode;
        TouchDecode.OnLostTouchCode -= lostTouchCode;
        TouchDecode.OnDidReceiveSafeResult -= didReceiveSafeResult;
    }

    //------------------------------------------------------------------------//
    // The title
    private void setState(ScanState r)
    {
        // Setting the current state again does nothing, so a second result while already in
        // success does not refresh the shown id.
        if (currentState == r)
            return;

        currentState = r;

        string result = null;

        switch (currentState)
        {
            case ScanState.failed:
                result = "Scan Failed - Try Again";
                break;
            case ScanState.success:
                // Uses the result field, not the local variable of the same name.
                result = "Card " + this.result + " Detected";
                break;
            case ScanState.scanning:
                result = "Scanning";
                break;
            case ScanState.start:
                result = "Scan Started";
                break;
            default:
                result = "Waiting for scan";
                break;
        }

        textfield.text = result;
    }

    //------------------------------------------------------------------------//
    // Event Listeners

    // Touch Code
    public void capturedTouchCode(string arg)
    {
        setState(ScanState.start);
    }

    public void changedTouchCode(string arg)
    {
        // A success is kept when the code changes afterwards.
        if (currentState != ScanState.success)
        {
            setState(ScanState.scanning);
        }
    }

    public void lostTouchCode(string arg)
    {
        // Failure is shown only when a code is lost before a result has arrived.
        if (currentState == ScanState.scanning || currentState == ScanState.start)
        {
            setState(ScanState.failed);
        }
    }

    public void didReceiveSafeResult(string arg)
    {
        result = arg;
        setState(ScanState.success);
    }

    //------------------------------------------------------------------------//
    public void OnClickButtonClear()
    {
        textfield.text = string.Empty;
    }

    public void OnClickButtonInit()
    {
        TouchDecode.Instance.InitTC();
    }
}
