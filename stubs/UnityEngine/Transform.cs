// Stand-in for the Unity engine's Transform: a real parent/child hierarchy with local position,
// rotation and scale, and the world values worked out from them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }

    public partial class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal readonly List<Transform> m_Children = new List<Transform>();
        [NonSerialized] internal Vector3 m_LocalPosition = Vector3.zero;
        [NonSerialized] internal Quaternion m_LocalRotation = Quaternion.identity;
        [NonSerialized] internal Vector3 m_LocalScale = Vector3.one;

        internal IEnumerable<Transform> Children
        {
            get { return m_Children.ToArray(); }
        }

        public bool hasChanged { get; set; }

        #region Hierarchy

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return m_Parent == null ? this : m_Parent.root; }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public void SetParent(Transform aParent)
        {
            SetParent(aParent, true);
        }

        public void SetParent(Transform aParent, bool aWorldPositionStays)
        {
            Vector3 lPosition = position;
            Quaternion lRotation = rotation;
            Vector3 lScale = lossyScale;
            bool lWasActive = gameObject.activeInHierarchy;
            if (m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
            }
            // Unlike Unity, which refuses a parent that is this transform or one of its
            // descendants, this code makes no such check, so such a call forms a loop in the
            // hierarchy.
            m_Parent = aParent;
            if (aParent != null)
            {
                aParent.m_Children.Add(this);
                gameObject.m_IsAsset = aParent.gameObject.m_IsAsset;
            }
            if (aWorldPositionStays)
            {
                position = lPosition;
                rotation = lRotation;
                Vector3 lParentScale = aParent == null ? Vector3.one : aParent.lossyScale;
                m_LocalScale = new Vector3(Div(lScale.x, lParentScale.x), Div(lScale.y, lParentScale.y),
                    Div(lScale.z, lParentScale.z));
            }
            Engine.OnActiveChanged(gameObject, lWasActive);
        }

        private static float Div(float aValue, float aBy)
        {
            return aBy == 0f ? aValue : aValue / aBy;
        }

        public Transform Find(string aName)
        {
            Transform lCurrent = this;
            foreach (string lPart in aName.Split('/'))
            {
                lCurrent = lCurrent.m_Children.Find(c => c.name == lPart);
                if (lCurrent == null)
                {
                    return null;
                }
            }
            return lCurrent;
        }

        public IEnumerator GetEnumerator()
        {
            return m_Children.ToArray().GetEnumerator();
        }

        #endregion

        #region Local and world values

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; hasChanged = true; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value.normalized; hasChanged = true; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; hasChanged = true; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            // World scale is the plain per-axis product of the local scales up the chain, ignoring
            // rotations; Unity derives lossyScale from the full rotation-and-scale matrix, so the
            // two differ under rotated parents with uneven scale.
            get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 lLocal = Matrix4x4.TRS(m_LocalPosition, m_LocalRotation, m_LocalScale);
                return m_Parent == null ? lLocal : m_Parent.localToWorldMatrix * lLocal;
            }
        }

        public Matrix4x4 worldToLocalMatrix
        {
            get { return localToWorldMatrix.inverse; }
        }

        #endregion

        #region Conversions

        public Vector3 TransformPoint(Vector3 aPoint)
        {
            return localToWorldMatrix.MultiplyPoint3x4(aPoint);
        }

        public Vector3 InverseTransformPoint(Vector3 aPoint)
        {
            return worldToLocalMatrix.MultiplyPoint3x4(aPoint);
        }

        public Vector3 TransformDirection(Vector3 aDirection)
        {
            return rotation * aDirection;
        }

        #endregion

        #region Movement

        public void Translate(Vector3 aTranslation)
        {
            Translate(aTranslation, Space.Self);
        }

        public void Translate(Vector3 aTranslation, Space aRelativeTo)
        {
            position += aRelativeTo == Space.Self ? TransformDirection(aTranslation) : aTranslation;
        }

        public void Translate(float aX, float aY, float aZ, Space aRelativeTo = Space.Self)
        {
            Translate(new Vector3(aX, aY, aZ), aRelativeTo);
        }

        public void Rotate(Vector3 aEulerAngles, Space aRelativeTo = Space.Self)
        {
            Quaternion lRotation = Quaternion.Euler(aEulerAngles);
            if (aRelativeTo == Space.Self)
            {
                localRotation = m_LocalRotation * lRotation;
            }
            else
            {
                rotation = lRotation * rotation;
            }
        }

        public void Rotate(Vector3 aAxis, float aAngle, Space aRelativeTo = Space.Self)
        {
            if (aRelativeTo == Space.Self)
            {
                localRotation = m_LocalRotation * Quaternion.AngleAxis(aAngle, aAxis);
            }
            else
            {
                rotation = Quaternion.AngleAxis(aAngle, aAxis) * rotation;
            }
        }

        public void LookAt(Transform aTarget)
        {
            LookAt(aTarget.position, Vector3.up);
        }

        public void LookAt(Vector3 aWorldPosition)
        {
            LookAt(aWorldPosition, Vector3.up);
        }

        public void LookAt(Vector3 aWorldPosition, Vector3 aWorldUp)
        {
            Vector3 lForward = aWorldPosition - position;
            if (lForward.sqrMagnitude > 0f)
            {
                rotation = Quaternion.LookRotation(lForward, aWorldUp);
            }
        }

        #endregion
    }
}
