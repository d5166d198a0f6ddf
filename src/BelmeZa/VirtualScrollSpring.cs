/*
 * Eases the item container's local position toward a target each frame, then snaps to the target
 * and disables itself once close enough. Awake finds the container on the same GameObject and
 * starts disabled, and Spring arms the motion.
 */
using UnityEngine;

namespace BelmeZa
{
    public class VirtualScrollSpring : UnityBehaviour
    {
        private IVirtualScrollListItemContainer m_Container;
        private float m_Strength;
        private Vector3 m_Target;
        private float m_Threshold;

        protected virtual void Awake()
        {
            m_Container = (IVirtualScrollListItemContainer)GetComponent(typeof(IVirtualScrollListItemContainer));
            enabled = false;
        }

        public virtual void Spring(Vector3 aTarget, float aStrength)
        {
            m_Target = aTarget;
            m_Strength = aStrength;
            // A negative value makes the next Update recompute the stop threshold from the
            // distance at that moment.
            m_Threshold = -1f;
            enabled = true;
        }

        protected virtual void Update()
        {
            float deltaTime = Time.deltaTime;
            // The threshold is 1e-5 of the starting squared distance. Starting 1000 units away
            // gives 10, so easing stops within about 3.16 units and then snaps.
            if (m_Threshold < 0f)
                m_Threshold = (m_Target - m_Container.LocalPosition).sqrMagnitude * 1E-05f;
            Vector2 springedPosition = SpringLerp(m_Container.LocalPosition, m_Target, m_Strength, deltaTime);
            m_Container.TranslateTo(springedPosition);
            if (m_Threshold < (m_Target - m_Container.LocalPosition).sqrMagnitude)
                return;
            m_Container.TranslateTo(m_Target);
            enabled = false;
        }

        /// <summary>
        /// Steps in 1 ms increments, each covering 0.001 times strength of the remaining gap.
        /// Example: strength 10 over 16 ms gives 1 - 0.99^16, about 0.15. Delta time is capped at
        /// one second, and values under half a millisecond round to zero steps.
        /// </summary>
        protected static float SpringLerp(float aStrength, float aDeltaTime)
        {
            if (aDeltaTime > 1f)
                aDeltaTime = 1f;
            int frames = Mathf.RoundToInt(aDeltaTime * 1000f);
            aDeltaTime = 0.001f * aStrength;
            float lerpResult = 0f;
            for (int i = 0; i < frames; i++)
                lerpResult = Mathf.Lerp(lerpResult, 1f, aDeltaTime);
            return lerpResult;
        }

        protected static Vector2 SpringLerp(Vector2 aFrom, Vector2 aTo, float aStrength, float aDeltaTime)
        {
            return Vector2.Lerp(aFrom, aTo, SpringLerp(aStrength, aDeltaTime));
        }
    }
}
