// Stand-in for the Unity engine's Rigidbody and FixedJoint: a body moves its Transform by its
// velocity, angular velocity and Physics.gravity once per fixed step; a fixed joint holds its body
// at the pose it had, relative to the connected body (or the world), when the joint first acted.
using System;

namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        private Vector3 m_Velocity;
        private Vector3 m_AngularVelocity;
        private bool m_UseGravity = true;
        private bool m_IsKinematic;

        public Rigidbody()
        {
            Physics.Hook();
        }

        public Vector3 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        /// <summary>Radians per second about the axis.</summary>
        public Vector3 angularVelocity
        {
            get { return m_AngularVelocity; }
            set { m_AngularVelocity = value; }
        }

        public bool useGravity
        {
            get { return m_UseGravity; }
            set { m_UseGravity = value; }
        }

        public bool isKinematic
        {
            get { return m_IsKinematic; }
            set { m_IsKinematic = value; }
        }

        /// <summary>
        /// Sweeps the body's colliders along aDirection and reports the first collider they would touch.
        /// A sphere collider sweeps as itself; any other collider as the sphere inside its bounds.
        /// </summary>
        public bool SweepTest(Vector3 aDirection, out RaycastHit aHitInfo, float aMaxDistance = float.PositiveInfinity)
        {
            aHitInfo = new RaycastHit();
            bool lFound = false;
            foreach (Collider lOwn in gameObject.GetComponentsInChildren<Collider>())
            {
                if (!lOwn.IsLive || lOwn.attachedRigidbody != this)
                {
                    continue;
                }
                Vector3 lCenter;
                float lRadius;
                if (lOwn is SphereCollider lSphere)
                {
                    lCenter = lSphere.WorldCenter;
                    lRadius = lSphere.WorldRadius;
                }
                else
                {
                    Bounds lBounds = lOwn.bounds;
                    lCenter = lBounds.center;
                    lRadius = Math.Min(lBounds.extents.x, Math.Min(lBounds.extents.y, lBounds.extents.z));
                }
                if (Physics.Cast(new Ray(lCenter, aDirection), lRadius, aMaxDistance, this, out RaycastHit lHit) &&
                    (!lFound || lHit.distance < aHitInfo.distance))
                {
                    aHitInfo = lHit;
                    lFound = true;
                }
            }
            return lFound;
        }

        /// <summary>Moves the body by its velocities and gravity over aDeltaTime.</summary>
        internal void Integrate(float aDeltaTime)
        {
            if (m_UseGravity)
            {
                m_Velocity += Physics.gravity * aDeltaTime;
            }
            transform.position += m_Velocity * aDeltaTime;
            float lAngle = m_AngularVelocity.magnitude * aDeltaTime * Mathf.Rad2Deg;
            if (lAngle > 0f)
            {
                transform.rotation = Quaternion.AngleAxis(lAngle, m_AngularVelocity) * transform.rotation;
            }
        }
    }

    public sealed class FixedJoint : Component
    {
        private Rigidbody m_ConnectedBody;
        private float m_BreakForce = float.PositiveInfinity;
        private float m_BreakTorque = float.PositiveInfinity;
        [NonSerialized] private bool m_Held;
        [NonSerialized] private Vector3 m_Offset;
        [NonSerialized] private Quaternion m_RotationOffset;

        public Rigidbody connectedBody
        {
            get { return m_ConnectedBody; }
            set { m_ConnectedBody = value; m_Held = false; }
        }

        /// <summary>Kept for the callers; the joint never breaks by itself.</summary>
        public float breakForce
        {
            get { return m_BreakForce; }
            set { m_BreakForce = value; }
        }

        public float breakTorque
        {
            get { return m_BreakTorque; }
            set { m_BreakTorque = value; }
        }

        /// <summary>Puts aBody at its held pose; the pose is taken the first time the joint acts.</summary>
        internal void Hold(Rigidbody aBody)
        {
            Transform lAnchor = m_ConnectedBody != null ? m_ConnectedBody.transform : null;
            Vector3 lAnchorPosition = lAnchor != null ? lAnchor.position : Vector3.zero;
            Quaternion lAnchorRotation = lAnchor != null ? lAnchor.rotation : Quaternion.identity;
            Quaternion lInverse = Quaternion.Inverse(lAnchorRotation);
            if (!m_Held)
            {
                m_Offset = lInverse * (aBody.transform.position - lAnchorPosition);
                m_RotationOffset = lInverse * aBody.transform.rotation;
                m_Held = true;
            }
            aBody.transform.position = lAnchorPosition + lAnchorRotation * m_Offset;
            aBody.transform.rotation = lAnchorRotation * m_RotationOffset;
            aBody.velocity = m_ConnectedBody != null ? m_ConnectedBody.velocity : Vector3.zero;
            aBody.angularVelocity = m_ConnectedBody != null ? m_ConnectedBody.angularVelocity : Vector3.zero;
        }

        internal void Release()
        {
            m_Held = false;
        }
    }
}
