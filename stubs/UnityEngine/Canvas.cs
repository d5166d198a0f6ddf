// Stand-in for the Unity engine's Canvas, CanvasGroup and ICanvasRaycastFilter: a canvas keeps how
// it is shown and for which camera; a group keeps its alpha and whether it takes input. Nothing is drawn.
namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    public sealed partial class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
    }

    public sealed partial class CanvasGroup : Behaviour, ICanvasRaycastFilter
    {
        private float m_Alpha = 1f;

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }

        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;

        /// <summary>A group that does not block raycasts lets the pointer through its graphics.</summary>
        public bool IsRaycastLocationValid(Vector2 aScreenPoint, Camera aEventCamera)
        {
            return blocksRaycasts;
        }
    }

    /// <summary>A component that decides whether a pointer at a screen point may hit its graphic.</summary>
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 aScreenPoint, Camera aEventCamera);
    }
}
