// Stand-in for the TouchCode native decoder (Android/iOS plug-in): no card is read; it passes on the
// scan events and codes the start program or a test feeds it, as the native side's UnitySendMessage
// to the "PTResponder" GameObject does. A card's touch points are fed through Input.SetTouches.
using UnityEngine;

public static class TouchCodeDevice
{
    public const string ResponderName = "PTResponder";

    /// <summary>A card is on the screen and a scan begins.</summary>
    public static bool FeedCaptured(string aArg = "")
    {
        return UnitySendMessage(ResponderName, "capturedTouchCode", aArg);
    }

    /// <summary>The card's points moved during the scan.</summary>
    public static bool FeedChanged(string aArg = "")
    {
        return UnitySendMessage(ResponderName, "changedTouchCode", aArg);
    }

    /// <summary>The card was lost before a code was read.</summary>
    public static bool FeedLost(string aArg = "")
    {
        return UnitySendMessage(ResponderName, "lostTouchCode", aArg);
    }

    /// <summary>The decoder read aCode; an unsafe result is one read without full verification.</summary>
    public static bool FeedResult(string aCode, bool aSafe = true)
    {
        return UnitySendMessage(ResponderName, aSafe ? "didReceiveSafeResult" : "didReceiveUnsafeResult", aCode);
    }

    /// <summary>As Unity's UnitySendMessage: calls aMethod on the active GameObject named aObject; false when there is none.</summary>
    private static bool UnitySendMessage(string aObject, string aMethod, string aMessage)
    {
        GameObject lTarget = GameObject.Find(aObject);
        if (lTarget == null)
        {
            Debug.LogWarning("UnitySendMessage: object " + aObject + " not found");
            return false;
        }
        lTarget.SendMessage(aMethod, aMessage);
        return true;
    }
}
