// Stand-in for the Unity engine's Physics, RaycastHit and Collision: gravity, ray and sphere queries
// by geometry, and the fixed step that moves the bodies, holds the joints, pushes bodies out of what
// they touch and sends the OnCollision*/OnTrigger* messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }

        public Transform transform
        {
            // This always gives the collider's own Transform. Unity's RaycastHit.transform gives
            // the Transform of the hit Rigidbody when there is one, so with a collider on a child
            // of the body the two differ.
            get { return collider != null ? collider.transform : null; }
        }

        public Rigidbody rigidbody
        {
            get { return collider != null ? collider.attachedRigidbody : null; }
        }
    }

    /// <summary>What a collision message tells one object about the other.</summary>
    public class Collision
    {
        private readonly Collider m_Collider;
        private readonly Rigidbody m_Rigidbody;
        private readonly Vector3 m_RelativeVelocity;

        internal Collision(Collider aOther, Vector3 aRelativeVelocity)
        {
            m_Collider = aOther;
            m_Rigidbody = aOther.attachedRigidbody;
            m_RelativeVelocity = aRelativeVelocity;
        }

        public Collider collider
        {
            get { return m_Collider; }
        }

        public Rigidbody rigidbody
        {
            get { return m_Rigidbody; }
        }

        /// <summary>The other object's velocity seen from this one, before the contact stopped them.</summary>
        public Vector3 relativeVelocity
        {
            get { return m_RelativeVelocity; }
        }

        public Transform transform
        {
            get { return m_Rigidbody != null ? m_Rigidbody.transform : m_Collider.transform; }
        }

        public GameObject gameObject
        {
            get { return transform.gameObject; }
        }
    }

    public static class Physics
    {
        private const float SKIN = 1e-3f;
        private const int IGNORE_RAYCAST_LAYER = 2;
        private static readonly Vector3 s_DefaultGravity = new Vector3(0f, -9.81f, 0f);
        private static Vector3 s_Gravity = s_DefaultGravity;
        private static Dictionary<long, Contact> s_Contacts = new Dictionary<long, Contact>();

        public static Vector3 gravity
        {
            get { return s_Gravity; }
            set { s_Gravity = value; }
        }

        #region Queries

        /// <summary>The nearest collider along aRay (triggers too; not the Ignore Raycast layer).</summary>
        public static bool Raycast(Ray aRay, out RaycastHit aHitInfo, float aMaxDistance = float.PositiveInfinity)
        {
            return Cast(aRay, 0f, aMaxDistance, null, out aHitInfo);
        }

        public static Collider[] OverlapSphere(Vector3 aPosition, float aRadius)
        {
            return LiveColliders().Where(c => (c.ClosestPoint(aPosition) - aPosition).magnitude <= aRadius).ToArray();
        }

        internal static bool Cast(Ray aRay, float aRadius, float aMaxDistance, Rigidbody aIgnore, out RaycastHit aHit)
        {
            aHit = new RaycastHit();
            bool lFound = false;
            foreach (Collider lCollider in LiveColliders())
            {
                if (lCollider.gameObject.layer == IGNORE_RAYCAST_LAYER ||
                    aIgnore != null && lCollider.attachedRigidbody == aIgnore)
                {
                    continue;
                }
                if (lCollider.Cast(aRay, aRadius, aMaxDistance, out RaycastHit lHit) && (!lFound || lHit.distance < aHit.distance))
                {
                    aHit = lHit;
                    lFound = true;
                }
            }
            return lFound;
        }

        private static IEnumerable<Collider> LiveColliders()
        {
            return Engine.FindAll(typeof(Collider), false).Cast<Collider>().Where(c => c.IsLive);
        }

        #endregion

        #region Fixed step

        /// <summary>Joins the frame loop's fixed step (again after Engine.Reset); a body calls it when made.</summary>
        internal static void Hook()
        {
            Engine.FixedStep -= Step;
            Engine.FixedStep += Step;
        }

        internal static void ResetState()
        {
            s_Gravity = s_DefaultGravity;
            s_Contacts.Clear();
        }

        private static void Step(float aDeltaTime)
        {
            Rigidbody[] lBodies = Engine.FindAll(typeof(Rigidbody), false).Cast<Rigidbody>().ToArray();
            foreach (Rigidbody lBody in lBodies)
            {
                FixedJoint lJoint = lBody.GetComponent<FixedJoint>();
                if (lBody.isKinematic)
                {
                    lJoint?.Release();
                }
                else if (lJoint == null)
                {
                    // A non-kinematic body that has a FixedJoint is not integrated. Its own
                    // velocity and gravity are dropped, and the joint places it in the next loop.
                    lBody.Integrate(aDeltaTime);
                }
            }
            foreach (Rigidbody lBody in lBodies)
            {
                FixedJoint lJoint = lBody.GetComponent<FixedJoint>();
                if (lJoint != null && !lBody.isKinematic)
                {
                    // The joint sets the body's pose and velocities outright each step. Unity's
                    // FixedJoint is a constraint solved together with the other forces.
                    lJoint.Hold(lBody);
                }
            }
            Dictionary<long, Contact> lPrevious = s_Contacts;
            s_Contacts = FindContacts();
            foreach (KeyValuePair<long, Contact> lPair in s_Contacts)
            {
                Notify(lPair.Value, lPrevious.ContainsKey(lPair.Key) ? "Stay" : "Enter");
            }
            foreach (KeyValuePair<long, Contact> lPair in lPrevious)
            {
                if (!s_Contacts.ContainsKey(lPair.Key) && lPair.Value.A != null && lPair.Value.B != null)
                {
                    Notify(lPair.Value, "Exit");
                }
            }
        }

        /// <summary>Every touching pair with a body; solid pairs are pushed apart and stopped along the normal.</summary>
        private static Dictionary<long, Contact> FindContacts()
        {
            Collider[] lColliders = LiveColliders().ToArray();
            Rigidbody[] lOwners = lColliders.Select(c => c.attachedRigidbody).ToArray();
            Dictionary<long, Contact> lContacts = new Dictionary<long, Contact>();
            for (int i = 0; i < lColliders.Length; i++)
            {
                if (lOwners[i] == null)
                {
                    continue;
                }
                for (int j = 0; j < lColliders.Length; j++)
                {
                    Collider lA = lColliders[i], lB = lColliders[j];
                    Rigidbody lBodyA = lOwners[i], lBodyB = lOwners[j];
                    if (lBodyB != null && j <= i || lBodyA == lBodyB || lA.gameObject == lB.gameObject ||
                        Jointed(lBodyA, lBodyB))
                    {
                        continue;
                    }
                    bool lTrigger = lA.isTrigger || lB.isTrigger;
                    if (!lTrigger && !IsDynamic(lBodyA) && !IsDynamic(lBodyB) ||
                        !Touch(lA, lB, out Vector3 lNormal, out float lDepth))
                    {
                        continue;
                    }
                    Vector3 lRelative = Velocity(lBodyB) - Velocity(lBodyA);
                    lContacts[Key(lA, lB)] = new Contact(lA, lB, lTrigger, lRelative);
                    if (!lTrigger)
                    {
                        // Mass, friction and bounce play no part here. When both bodies are
                        // dynamic, each moves by half the depth, and only the velocity into the
                        // surface is removed. In Unity, the response depends on the bodies' masses
                        // and the colliders' physic materials.
                        Separate(lBodyA, lBodyB, lNormal, Math.Max(lDepth, 0f));
                    }
                }
            }
            return lContacts;
        }

        private static bool IsDynamic(Rigidbody aBody)
        {
            return aBody != null && !aBody.isKinematic;
        }

        private static Vector3 Velocity(Rigidbody aBody)
        {
            return aBody != null ? aBody.velocity : Vector3.zero;
        }

        private static bool Jointed(Rigidbody aA, Rigidbody aB)
        {
            if (aA == null || aB == null)
            {
                return false;
            }
            FixedJoint lJointA = aA.GetComponent<FixedJoint>();
            FixedJoint lJointB = aB.GetComponent<FixedJoint>();
            return lJointA != null && lJointA.connectedBody == aB || lJointB != null && lJointB.connectedBody == aA;
        }

        private static long Key(Collider aA, Collider aB)
        {
            int lLow = Math.Min(aA.GetInstanceID(), aB.GetInstanceID());
            int lHigh = Math.Max(aA.GetInstanceID(), aB.GetInstanceID());
            return ((long)lLow << 32) | (uint)lHigh;
        }

        /// <summary>Whether aA and aB touch; aNormal points from aB towards aA.</summary>
        private static bool Touch(Collider aA, Collider aB, out Vector3 aNormal, out float aDepth)
        {
            if (aA is SphereCollider lSphereA)
            {
                return TouchSphere(lSphereA, aB, out aNormal, out aDepth);
            }
            if (aB is SphereCollider lSphereB)
            {
                bool lTouching = TouchSphere(lSphereB, aA, out aNormal, out aDepth);
                aNormal = -aNormal;
                return lTouching;
            }
            // Two boxes: their world bounds, parted along the axis of least overlap.
            Bounds lBoundsA = aA.bounds, lBoundsB = aB.bounds;
            // Boxes are compared by their world axis-aligned bounds, which for rotated boxes are
            // larger than the boxes. A contact can therefore be found where Unity, which tests the
            // oriented boxes, would report none.
            Vector3 lOverlap = Vector3.Min(lBoundsA.max, lBoundsB.max) - Vector3.Max(lBoundsA.min, lBoundsB.min);
            int lAxis = lOverlap.x < lOverlap.y ? (lOverlap.x < lOverlap.z ? 0 : 2) : (lOverlap.y < lOverlap.z ? 1 : 2);
            aNormal = Vector3.zero;
            aDepth = lOverlap[lAxis];
            if (aDepth <= -SKIN)
            {
                return false;
            }
            aNormal[lAxis] = lBoundsA.center[lAxis] >= lBoundsB.center[lAxis] ? 1f : -1f;
            return true;
        }

        private static bool TouchSphere(SphereCollider aSphere, Collider aOther, out Vector3 aNormal, out float aDepth)
        {
            Vector3 lCenter = aSphere.WorldCenter;
            Vector3 lOffset = lCenter - aOther.ClosestPoint(lCenter);
            float lDistance = lOffset.magnitude;
            aDepth = aSphere.WorldRadius - lDistance;
            aNormal = lDistance > 1e-6f ? lOffset / lDistance : (lCenter - aOther.bounds.center).normalized;
            if (aNormal == Vector3.zero)
            {
                aNormal = Vector3.up;
            }
            return aDepth > -SKIN;
        }

        private static void Separate(Rigidbody aA, Rigidbody aB, Vector3 aNormal, float aDepth)
        {
            bool lMoveA = IsDynamic(aA), lMoveB = IsDynamic(aB);
            float lShare = lMoveA && lMoveB ? 0.5f : 1f;
            if (lMoveA)
            {
                aA.transform.position += aNormal * (aDepth * lShare);
                Stop(aA, aNormal);
            }
            if (lMoveB)
            {
                aB.transform.position -= aNormal * (aDepth * lShare);
                Stop(aB, -aNormal);
            }
        }

        /// <summary>Takes away the part of the body's velocity that goes into the surface.</summary>
        private static void Stop(Rigidbody aBody, Vector3 aOutward)
        {
            float lInto = Vector3.Dot(aBody.velocity, aOutward);
            if (lInto < 0f)
            {
                aBody.velocity -= aOutward * lInto;
            }
        }

        private static void Notify(Contact aContact, string aPhase)
        {
            if (aContact.IsTrigger)
            {
                Send(aContact.A, "OnTrigger" + aPhase, aContact.B);
                Send(aContact.B, "OnTrigger" + aPhase, aContact.A);
            }
            else
            {
                // The Collision built here carries only the other collider, its body and the
                // relative velocity. Unity's Collision also gives contact points and the impulse.
                Send(aContact.A, "OnCollision" + aPhase, new Collision(aContact.B, aContact.RelativeVelocity));
                Send(aContact.B, "OnCollision" + aPhase, new Collision(aContact.A, -aContact.RelativeVelocity));
            }
        }

        /// <summary>To the collider's object, and to its body's object when that is another one.</summary>
        private static void Send(Collider aSelf, string aMessage, object aArgument)
        {
            if (aSelf == null || !aSelf.gameObject.activeInHierarchy)
            {
                return;
            }
            GameObject lOwn = aSelf.gameObject;
            lOwn.SendMessage(aMessage, aArgument, SendMessageOptions.DontRequireReceiver);
            Rigidbody lBody = aSelf.attachedRigidbody;
            if (lBody != null && lBody.gameObject != lOwn)
            {
                lBody.gameObject.SendMessage(aMessage, aArgument, SendMessageOptions.DontRequireReceiver);
            }
        }

        private sealed class Contact
        {
            public readonly Collider A;
            public readonly Collider B;
            public readonly bool IsTrigger;
            /// <summary>B's velocity seen from A.</summary>
            public readonly Vector3 RelativeVelocity;

            public Contact(Collider aA, Collider aB, bool aIsTrigger, Vector3 aRelativeVelocity)
            {
                A = aA;
                B = aB;
                IsTrigger = aIsTrigger;
                RelativeVelocity = aRelativeVelocity;
            }
        }

        #endregion
    }
}
