// Stand-in for the Unity engine's Camera: a device that keeps its settings (clear flags, colour,
// clipping planes, field of view) and projects points with them; nothing is drawn.
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public sealed partial class Camera : Behaviour
    {
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float fieldOfView { get; set; } = 60f;

        /// <summary>The first enabled camera tagged "MainCamera" in the scene.</summary>
        public static Camera main
        {
            get
            {
                return Engine.FindAll(typeof(Camera), false).Cast<Camera>()
                    .FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
            }
        }

        /// <summary>The camera being drawn; nothing is drawn here, so there is none.</summary>
        public static Camera current
        {
            get { return null; }
        }

        /// <summary>A world point in pixels from the bottom left of the screen; z is its depth.</summary>
        public Vector3 WorldToScreenPoint(Vector3 aPosition)
        {
            Vector3 lLocal = transform.InverseTransformPoint(aPosition);
            float lHalfHeight = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * lLocal.z;
            float lHalfWidth = lHalfHeight * Screen.width / Screen.height;
            return new Vector3((lLocal.x / lHalfWidth + 1f) * 0.5f * Screen.width,
                (lLocal.y / lHalfHeight + 1f) * 0.5f * Screen.height, lLocal.z);
        }
    }
}
