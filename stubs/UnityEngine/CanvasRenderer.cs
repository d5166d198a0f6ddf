// Stand-in for the Unity engine's CanvasRenderer: the device that would draw a UI graphic; it keeps
// the alpha set on it.
namespace UnityEngine
{
    public sealed partial class CanvasRenderer : Component
    {
        private float m_Alpha = 1f;

        public void SetAlpha(float aAlpha)
        {
            m_Alpha = aAlpha;
        }

        public float GetAlpha()
        {
            return m_Alpha;
        }
    }
}
