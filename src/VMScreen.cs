/*
 * Base screen that turns its cameras on or off in response to two broadcast messages. It
 * subscribes in Start and unsubscribes in OnDestroy. A subclass that overrides Start must call
 * base.Start to keep receiving these messages.
 */
using BelmeZa;
using UnityEngine;

public class VMScreen : UIScreen
{
    protected virtual void Start()
    {
        Messenger.AddListener(EBroadcastMessage.ENABLE_ALL_SCREEN_CAMERAS.ToString(), OnEnableScreenCameras);
        Messenger.AddListener(EBroadcastMessage.DISABLE_ALL_SCREEN_CAMERAS.ToString(), OnDisableScreenCameras);
    }

    protected override void OnDestroy()
    {
        Messenger.RemoveListener(EBroadcastMessage.ENABLE_ALL_SCREEN_CAMERAS.ToString(), OnEnableScreenCameras);
        Messenger.RemoveListener(EBroadcastMessage.DISABLE_ALL_SCREEN_CAMERAS.ToString(), OnDisableScreenCameras);

        base.OnDestroy();
    }

    protected void OnEnableScreenCameras()
    {
        EnableAllCameras(true);
    }

    protected void OnDisableScreenCameras()
    {
        EnableAllCameras(false);
    }

    protected void EnableAllCameras(bool aIsEnabled)
    {
        Debug.Log("EnableAllCameras? " + aIsEnabled);

        // Uses the m_ScreenCameras list inherited from UIScreen, setting every camera in it to the
        // same state.
        for (int i = 0; i < m_ScreenCameras.Count; i++)
        {
            m_ScreenCameras[i].enabled = aIsEnabled;
        }
    }
}
