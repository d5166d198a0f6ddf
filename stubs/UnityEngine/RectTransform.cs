// Stand-in for the Unity engine's RectTransform: a Transform with a rectangle laid out from its
// anchors in the parent's rectangle, its size delta and its pivot.
using System;

namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        [NonSerialized] internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        [NonSerialized] internal Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        [NonSerialized] internal Vector2 m_SizeDelta = new Vector2(100f, 100f);
        [NonSerialized] internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMin
        {
            get { return m_AnchorMin; }
            set { m_AnchorMin = value; }
        }

        public Vector2 anchorMax
        {
            get { return m_AnchorMax; }
            set { m_AnchorMax = value; }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        public Vector2 pivot
        {
            get { return m_Pivot; }
            set { m_Pivot = value; }
        }

        /// <summary>The rectangle in local space: the anchors' span in the parent plus the size delta.</summary>
        public Rect rect
        {
            get
            {
                Vector2 lParentSize = parent is RectTransform lParent ? lParent.rect.size : Vector2.zero;
                Vector2 lSize = m_SizeDelta + Vector2.Scale(m_AnchorMax - m_AnchorMin, lParentSize);
                return new Rect(-m_Pivot.x * lSize.x, -m_Pivot.y * lSize.y, lSize.x, lSize.y);
            }
        }

        /// <summary>The rectangle's four corners in world space, clockwise from bottom left.</summary>
        internal Vector3[] WorldCorners()
        {
            Rect lRect = rect;
            return new[]
            {
                TransformPoint(new Vector3(lRect.xMin, lRect.yMin, 0f)),
                TransformPoint(new Vector3(lRect.xMin, lRect.yMax, 0f)),
                TransformPoint(new Vector3(lRect.xMax, lRect.yMax, 0f)),
                TransformPoint(new Vector3(lRect.xMax, lRect.yMin, 0f))
            };
        }

        internal override void CopyLayoutTo(Transform aOther)
        {
            RectTransform lOther = (RectTransform)aOther;
            lOther.m_AnchorMin = m_AnchorMin;
            lOther.m_AnchorMax = m_AnchorMax;
            lOther.m_SizeDelta = m_SizeDelta;
            lOther.m_Pivot = m_Pivot;
        }
    }

    public partial class Transform
    {
        /// <summary>
        /// Turns a GameObject's transform into the asked kind (a RectTransform), in place in the
        /// hierarchy, as the engine does when such a transform or a UI component is added. Returns
        /// true when the asked type was itself a transform (nothing else is to be added).
        /// </summary>
        internal static bool Promote(GameObject aGameObject, Type aType)
        {
            Type lWanted = typeof(Transform).IsAssignableFrom(aType) ? aType
                : typeof(EventSystems.UIBehaviour).IsAssignableFrom(aType) || aType == typeof(Canvas) ? typeof(RectTransform)
                : null;
            Transform lOld = aGameObject.transform;
            if (lWanted != null && !lWanted.IsInstanceOfType(lOld))
            {
                Transform lNew = (Transform)Activator.CreateInstance(lWanted, true);
                lNew.m_GameObject = aGameObject;
                lNew.m_Parent = lOld.m_Parent;
                lNew.m_LocalPosition = lOld.m_LocalPosition;
                lNew.m_LocalRotation = lOld.m_LocalRotation;
                lNew.m_LocalScale = lOld.m_LocalScale;
                lNew.m_Children.AddRange(lOld.m_Children);
                foreach (Transform lChild in lNew.m_Children)
                {
                    lChild.m_Parent = lNew;
                }
                if (lOld.m_Parent != null)
                {
                    lOld.m_Parent.m_Children[lOld.m_Parent.m_Children.IndexOf(lOld)] = lNew;
                }
                aGameObject.m_Components[0] = lNew;
            }
            return lWanted == aType;
        }

        /// <summary>Copies what a kind of transform keeps beyond position, rotation and scale.</summary>
        internal virtual void CopyLayoutTo(Transform aOther)
        {
        }
    }
}
