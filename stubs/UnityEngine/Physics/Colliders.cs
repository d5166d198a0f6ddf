// Stand-in for the Unity engine's Collider, SphereCollider and BoxCollider: shapes placed in the world
// by their Transform (position, rotation, lossyScale), which rays, spheres and other colliders test
// against by plain geometry.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        private bool m_Enabled = true;
        private bool m_IsTrigger;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
        }

        /// <summary>The Rigidbody on this object or the nearest parent that has one.</summary>
        public Rigidbody attachedRigidbody
        {
            get { return gameObject.GetComponentInParent<Rigidbody>(); }
        }

        /// <summary>The world-space box around the shape.</summary>
        public virtual Bounds bounds
        {
            // A collider of any class other than SphereCollider or BoxCollider is only a point at
            // its object's position for overlaps and contacts, and never hits a ray or sphere
            // cast, since Cast here always returns false. In Unity, each collider type has a real
            // shape.
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        /// <summary>The point of the shape nearest to aPoint (aPoint itself when inside).</summary>
        internal virtual Vector3 ClosestPoint(Vector3 aPoint)
        {
            return bounds.center;
        }

        /// <summary>Casts a sphere of aRadius (0: a ray) along aRay; a start inside the shape is no hit.</summary>
        internal virtual bool Cast(Ray aRay, float aRadius, float aMaxDistance, out RaycastHit aHit)
        {
            aHit = new RaycastHit();
            return false;
        }

        internal bool IsLive
        {
            get { return this != null && m_Enabled && gameObject.activeInHierarchy; }
        }

        internal RaycastHit MakeHit(Vector3 aPoint, Vector3 aNormal, float aDistance)
        {
            return new RaycastHit { point = aPoint, normal = aNormal, distance = aDistance, collider = this };
        }
    }

    public class SphereCollider : Collider
    {
        private Vector3 m_Center = Vector3.zero;
        private float m_Radius = 0.5f;

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        internal Vector3 WorldCenter
        {
            get { return transform.TransformPoint(m_Center); }
        }

        internal float WorldRadius
        {
            get
            {
                Vector3 lScale = transform.lossyScale;
                return m_Radius * Math.Max(Math.Abs(lScale.x), Math.Max(Math.Abs(lScale.y), Math.Abs(lScale.z)));
            }
        }

        public override Bounds bounds
        {
            get { return new Bounds(WorldCenter, Vector3.one * (2f * WorldRadius)); }
        }

        internal override Vector3 ClosestPoint(Vector3 aPoint)
        {
            Vector3 lCenter = WorldCenter;
            Vector3 lOffset = aPoint - lCenter;
            float lRadius = WorldRadius;
            return lOffset.magnitude <= lRadius ? aPoint : lCenter + lOffset.normalized * lRadius;
        }

        internal override bool Cast(Ray aRay, float aRadius, float aMaxDistance, out RaycastHit aHit)
        {
            aHit = new RaycastHit();
            Vector3 lCenter = WorldCenter;
            float lRadius = WorldRadius + aRadius;
            Vector3 lFromCenter = aRay.origin - lCenter;
            float lB = Vector3.Dot(lFromCenter, aRay.direction);
            float lC = lFromCenter.sqrMagnitude - lRadius * lRadius;
            float lDiscriminant = lB * lB - lC;
            if (lC <= 0f || lB > 0f || lDiscriminant < 0f)
            {
                return false;
            }
            float lDistance = -lB - (float)Math.Sqrt(lDiscriminant);
            if (lDistance > aMaxDistance)
            {
                return false;
            }
            Vector3 lNormal = (aRay.GetPoint(lDistance) - lCenter).normalized;
            aHit = MakeHit(lCenter + lNormal * WorldRadius, lNormal, lDistance);
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        private Vector3 m_Center = Vector3.zero;
        private Vector3 m_Size = Vector3.one;

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public Vector3 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        internal Vector3 HalfSize
        {
            get
            {
                Vector3 lScale = transform.lossyScale;
                return Vector3.Scale(m_Size * 0.5f, new Vector3(Math.Abs(lScale.x), Math.Abs(lScale.y), Math.Abs(lScale.z)));
            }
        }

        public override Bounds bounds
        {
            get
            {
                Vector3 lHalf = HalfSize;
                Quaternion lRotation = transform.rotation;
                Vector3 lExtents = Vector3.zero;
                for (int i = 0; i < 3; i++)
                {
                    Vector3 lAxis = Vector3.zero;
                    lAxis[i] = lHalf[i];
                    Vector3 lWorld = lRotation * lAxis;
                    lExtents += new Vector3(Math.Abs(lWorld.x), Math.Abs(lWorld.y), Math.Abs(lWorld.z));
                }
                return new Bounds(transform.TransformPoint(m_Center), lExtents * 2f);
            }
        }

        internal override Vector3 ClosestPoint(Vector3 aPoint)
        {
            Vector3 lCenter = transform.TransformPoint(m_Center);
            Quaternion lRotation = transform.rotation;
            Vector3 lLocal = Quaternion.Inverse(lRotation) * (aPoint - lCenter);
            Vector3 lHalf = HalfSize;
            for (int i = 0; i < 3; i++)
            {
                lLocal[i] = Mathf.Clamp(lLocal[i], -lHalf[i], lHalf[i]);
            }
            return lCenter + lRotation * lLocal;
        }

        internal override bool Cast(Ray aRay, float aRadius, float aMaxDistance, out RaycastHit aHit)
        {
            // Slabs in the box's own frame; a sphere cast grows the box by the radius (square edges).
            aHit = new RaycastHit();
            Vector3 lCenter = transform.TransformPoint(m_Center);
            Quaternion lRotation = transform.rotation;
            Quaternion lInverse = Quaternion.Inverse(lRotation);
            Vector3 lOrigin = lInverse * (aRay.origin - lCenter);
            Vector3 lDirection = lInverse * aRay.direction;
            // Growing the box by the radius on each axis makes square edges and corners, so a
            // sphere cast passing near an edge or corner can hit here where Unity's rounded swept
            // sphere would miss. The reported point can then lie beyond the box's face.
            Vector3 lHalf = HalfSize + Vector3.one * aRadius;
            float lEnter = float.NegativeInfinity;
            float lExit = float.PositiveInfinity;
            int lAxis = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(lDirection[i]) < 1e-8f)
                {
                    if (Math.Abs(lOrigin[i]) > lHalf[i])
                    {
                        return false;
                    }
                    continue;
                }
                float lNear = (-lHalf[i] - lOrigin[i]) / lDirection[i];
                float lFar = (lHalf[i] - lOrigin[i]) / lDirection[i];
                if (lNear > lFar)
                {
                    (lNear, lFar) = (lFar, lNear);
                }
                if (lNear > lEnter)
                {
                    lEnter = lNear;
                    lAxis = i;
                }
                lExit = Math.Min(lExit, lFar);
            }
            if (lEnter < 0f || lEnter > lExit || lEnter > aMaxDistance)
            {
                return false;
            }
            Vector3 lLocalNormal = Vector3.zero;
            lLocalNormal[lAxis] = lDirection[lAxis] > 0f ? -1f : 1f;
            Vector3 lNormal = lRotation * lLocalNormal;
            aHit = MakeHit(aRay.GetPoint(lEnter) - lNormal * aRadius, lNormal, lEnter);
            return true;
        }
    }
}
