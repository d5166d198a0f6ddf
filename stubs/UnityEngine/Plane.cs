// Stand-in for the Unity engine's Plane: a plane through three points, with a ray intersection.
namespace UnityEngine
{
    public struct Plane
    {
        private Vector3 m_Normal;
        private float m_Distance;

        /// <summary>The plane through the three points; its normal follows the winding a, b, c.</summary>
        public Plane(Vector3 aA, Vector3 aB, Vector3 aC)
        {
            m_Normal = Vector3.Cross(aB - aA, aC - aA).normalized;
            m_Distance = -Vector3.Dot(m_Normal, aA);
        }

        public Vector3 normal
        {
            get { return m_Normal; }
        }

        /// <summary>
        /// aEnter is the signed distance along the ray to the plane (0 when parallel); true only
        /// when the plane is ahead of the ray.
        /// </summary>
        public bool Raycast(Ray aRay, out float aEnter)
        {
            float lAlong = Vector3.Dot(aRay.direction, m_Normal);
            if (Mathf.Approximately(lAlong, 0f))
            {
                aEnter = 0f;
                return false;
            }
            aEnter = -(Vector3.Dot(aRay.origin, m_Normal) + m_Distance) / lAlong;
            return aEnter > 0f;
        }
    }
}
