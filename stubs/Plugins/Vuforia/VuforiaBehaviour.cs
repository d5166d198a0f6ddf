// Stand-in for the Vuforia SDK's runtime: the AR behaviour and its started callbacks, the camera
// device (keeps the focus mode set on it), the component factory slot and the scene helpers the
// game derives from. The camera is a device: nothing is captured or drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public static class VuforiaRuntimeUtilities
    {
        private static bool s_Enabled = true;

        static VuforiaRuntimeUtilities()
        {
            Engine.Resetting += () => s_Enabled = true;
        }

        /// <summary>Whether the build has Vuforia on; on unless the start program or a test turns it off.</summary>
        public static bool IsVuforiaEnabled()
        {
            return s_Enabled;
        }

        public static void SetVuforiaEnabled(bool aEnabled)
        {
            s_Enabled = aEnabled;
        }
    }

    /// <summary>Starts Vuforia in Start when it is enabled, then calls the started callbacks.</summary>
    public class VuforiaBehaviour : MonoBehaviour
    {
        private readonly List<Action> m_StartedCallbacks = new List<Action>();
        private bool m_Started;

        /// <summary>A callback registered once Vuforia has started runs at once.</summary>
        public void RegisterVuforiaStartedCallback(Action aCallback)
        {
            if (m_Started)
            {
                aCallback();
                return;
            }
            m_StartedCallbacks.Add(aCallback);
        }

        private void Start()
        {
            if (!VuforiaRuntimeUtilities.IsVuforiaEnabled())
            {
                return;
            }
            m_Started = true;
            foreach (Action lCallback in m_StartedCallbacks.ToArray())
            {
                lCallback();
            }
            m_StartedCallbacks.Clear();
        }
    }

    /// <summary>The AR camera; keeps the focus mode last set.</summary>
    public class CameraDevice
    {
        public enum FocusMode
        {
            FOCUS_MODE_NORMAL,
            FOCUS_MODE_CONTINUOUSAUTO
        }

        private static CameraDevice s_Instance;

        static CameraDevice()
        {
            Engine.Resetting += () => s_Instance = null;
        }

        public static CameraDevice Instance
        {
            get { return s_Instance ?? (s_Instance = new CameraDevice()); }
        }

        public FocusMode focusMode { get; private set; } = FocusMode.FOCUS_MODE_NORMAL;

        public bool SetFocusMode(FocusMode aMode)
        {
            focusMode = aMode;
            return true;
        }
    }

    /// <summary>Makes the game-side behaviour components the SDK adds; the stand-in adds none.</summary>
    public interface IBehaviourComponentFactory
    {
    }

    public class VuforiaBehaviourComponentFactory : IBehaviourComponentFactory
    {
    }

    public static class BehaviourComponentFactory
    {
        private static IBehaviourComponentFactory s_Instance;

        static BehaviourComponentFactory()
        {
            Engine.Resetting += () => s_Instance = null;
        }

        public static IBehaviourComponentFactory Instance
        {
            get { return s_Instance; }
            set { s_Instance = value; }
        }
    }

    public abstract class MaskOutAbstractBehaviour : MonoBehaviour
    {
        public Material maskMaterial;
    }

    public abstract class BackgroundPlaneAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class HideExcessAreaAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class KeepAliveAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class CloudRecoAbstractBehaviour : MonoBehaviour
    {
    }
}
