// Stand-in for the native authorizations plug-in (the phone's camera permission): it answers what
// the device was told, by default that the camera may be used; nothing asks a real system.
using UnityEngine;

public static class NativeAuthorizations
{
    public enum AuthorizationStatus
    {
        NotDetermined,
        Restricted,
        Denied,
        Authorized
    }

    private static AuthorizationStatus s_CameraStatus = AuthorizationStatus.Authorized;

    static NativeAuthorizations()
    {
        Engine.Resetting += () => s_CameraStatus = AuthorizationStatus.Authorized;
    }

    public static AuthorizationStatus GetCameraStatus()
    {
        return s_CameraStatus;
    }

    /// <summary>The device's feed: what the user allowed for the camera.</summary>
    public static void SetCameraStatus(AuthorizationStatus aStatus)
    {
        s_CameraStatus = aStatus;
    }
}
