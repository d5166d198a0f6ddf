// Stand-in for the Unity engine's vector types: plain float vector math.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Vector3 : IEquatable<Vector3>
    {
        public const float kEpsilon = 1e-5f;
        public float x;
        public float y;
        public float z;

        public Vector3(float aX, float aY, float aZ)
        {
            x = aX;
            y = aY;
            z = aZ;
        }

        public Vector3(float aX, float aY) : this(aX, aY, 0f)
        {
        }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
        public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

        public float this[int aIndex]
        {
            get { return aIndex == 0 ? x : aIndex == 1 ? y : aIndex == 2 ? z : throw new IndexOutOfRangeException(); }
            set
            {
                switch (aIndex)
                {
                    case 0: x = value; break;
                    case 1: y = value; break;
                    case 2: z = value; break;
                    default: throw new IndexOutOfRangeException();
                }
            }
        }

        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
        public Vector3 normalized { get { return Normalize(this); } }

        public void Normalize()
        {
            this = Normalize(this);
        }

        public static Vector3 Normalize(Vector3 aValue)
        {
            float lMagnitude = aValue.magnitude;
            return lMagnitude > kEpsilon ? aValue / lMagnitude : zero;
        }

        public static float Magnitude(Vector3 aValue) { return aValue.magnitude; }
        public static float Dot(Vector3 aA, Vector3 aB) { return aA.x * aB.x + aA.y * aB.y + aA.z * aB.z; }

        public static Vector3 Cross(Vector3 aA, Vector3 aB)
        {
            return new Vector3(aA.y * aB.z - aA.z * aB.y, aA.z * aB.x - aA.x * aB.z, aA.x * aB.y - aA.y * aB.x);
        }

        public static Vector3 Scale(Vector3 aA, Vector3 aB) { return new Vector3(aA.x * aB.x, aA.y * aB.y, aA.z * aB.z); }
        public static float Distance(Vector3 aA, Vector3 aB) { return (aA - aB).magnitude; }

        public static float Angle(Vector3 aFrom, Vector3 aTo)
        {
            float lDenominator = (float)Math.Sqrt(aFrom.sqrMagnitude * aTo.sqrMagnitude);
            if (lDenominator < 1e-15f)
            {
                return 0f;
            }
            return (float)Math.Acos(Mathf.Clamp(Dot(aFrom, aTo) / lDenominator, -1f, 1f)) * Mathf.Rad2Deg;
        }

        public static Vector3 Lerp(Vector3 aA, Vector3 aB, float aT) { return LerpUnclamped(aA, aB, Mathf.Clamp01(aT)); }
        public static Vector3 LerpUnclamped(Vector3 aA, Vector3 aB, float aT) { return aA + (aB - aA) * aT; }

        public static Vector3 Min(Vector3 aA, Vector3 aB)
        {
            return new Vector3(Math.Min(aA.x, aB.x), Math.Min(aA.y, aB.y), Math.Min(aA.z, aB.z));
        }

        public static Vector3 Max(Vector3 aA, Vector3 aB)
        {
            return new Vector3(Math.Max(aA.x, aB.x), Math.Max(aA.y, aB.y), Math.Max(aA.z, aB.z));
        }

        public static Vector3 operator +(Vector3 aA, Vector3 aB) { return new Vector3(aA.x + aB.x, aA.y + aB.y, aA.z + aB.z); }
        public static Vector3 operator -(Vector3 aA, Vector3 aB) { return new Vector3(aA.x - aB.x, aA.y - aB.y, aA.z - aB.z); }
        public static Vector3 operator -(Vector3 aA) { return new Vector3(-aA.x, -aA.y, -aA.z); }
        public static Vector3 operator *(Vector3 aA, float aD) { return new Vector3(aA.x * aD, aA.y * aD, aA.z * aD); }
        public static Vector3 operator *(float aD, Vector3 aA) { return aA * aD; }
        public static Vector3 operator /(Vector3 aA, float aD) { return new Vector3(aA.x / aD, aA.y / aD, aA.z / aD); }
        public static bool operator ==(Vector3 aA, Vector3 aB) { return (aA - aB).sqrMagnitude < 9.99999944E-11f; }
        public static bool operator !=(Vector3 aA, Vector3 aB) { return !(aA == aB); }
        public static implicit operator Vector2(Vector3 aV) { return new Vector2(aV.x, aV.y); }
        public static implicit operator Vector3(Vector2 aV) { return new Vector3(aV.x, aV.y, 0f); }

        public bool Equals(Vector3 aOther) { return x.Equals(aOther.x) && y.Equals(aOther.y) && z.Equals(aOther.z); }
        public override bool Equals(object aOther) { return aOther is Vector3 lOther && Equals(lOther); }
        /// <summary>
        /// HashCode.Combine seeds its hash per process, so these hash codes differ from Unity's and
        /// can change between runs. Unity computes them deterministically from the components' own
        /// hashes. The same holds for the hashes of Vector2 and Vector4 below.
        /// </summary>
        public override int GetHashCode() { return HashCode.Combine(x, y, z); }
        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    [Serializable]
    public struct Vector2 : IEquatable<Vector2>
    {
        public float x;
        public float y;

        public Vector2(float aX, float aY)
        {
            x = aX;
            y = aY;
        }

        public static Vector2 zero { get { return new Vector2(0f, 0f); } }
        public static Vector2 up { get { return new Vector2(0f, 1f); } }
        public static Vector2 down { get { return new Vector2(0f, -1f); } }
        public static Vector2 left { get { return new Vector2(-1f, 0f); } }
        public static Vector2 right { get { return new Vector2(1f, 0f); } }

        public float this[int aIndex]
        {
            get { return aIndex == 0 ? x : aIndex == 1 ? y : throw new IndexOutOfRangeException(); }
            set
            {
                if (aIndex == 0) x = value;
                else if (aIndex == 1) y = value;
                else throw new IndexOutOfRangeException();
            }
        }

        public float sqrMagnitude { get { return x * x + y * y; } }
        public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }

        public static Vector2 Lerp(Vector2 aA, Vector2 aB, float aT) { aT = Mathf.Clamp01(aT); return aA + (aB - aA) * aT; }
        public static Vector2 Scale(Vector2 aA, Vector2 aB) { return new Vector2(aA.x * aB.x, aA.y * aB.y); }

        public static Vector2 operator +(Vector2 aA, Vector2 aB) { return new Vector2(aA.x + aB.x, aA.y + aB.y); }
        public static Vector2 operator -(Vector2 aA, Vector2 aB) { return new Vector2(aA.x - aB.x, aA.y - aB.y); }
        public static Vector2 operator -(Vector2 aA) { return new Vector2(-aA.x, -aA.y); }
        public static Vector2 operator *(Vector2 aA, float aD) { return new Vector2(aA.x * aD, aA.y * aD); }
        public static Vector2 operator /(Vector2 aA, float aD) { return new Vector2(aA.x / aD, aA.y / aD); }

        public bool Equals(Vector2 aOther) { return x.Equals(aOther.x) && y.Equals(aOther.y); }
        public override bool Equals(object aOther) { return aOther is Vector2 lOther && Equals(lOther); }
        public override int GetHashCode() { return HashCode.Combine(x, y); }
        public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
    }

    [Serializable]
    public struct Vector4 : IEquatable<Vector4>
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float aX, float aY, float aZ, float aW)
        {
            x = aX;
            y = aY;
            z = aZ;
            w = aW;
        }

        public static Vector4 zero { get { return new Vector4(0f, 0f, 0f, 0f); } }

        public float this[int aIndex]
        {
            get { return aIndex == 0 ? x : aIndex == 1 ? y : aIndex == 2 ? z : aIndex == 3 ? w : throw new IndexOutOfRangeException(); }
            set
            {
                switch (aIndex)
                {
                    case 0: x = value; break;
                    case 1: y = value; break;
                    case 2: z = value; break;
                    case 3: w = value; break;
                    default: throw new IndexOutOfRangeException();
                }
            }
        }

        public float sqrMagnitude { get { return x * x + y * y + z * z + w * w; } }

        public static Vector4 operator -(Vector4 aA, Vector4 aB) { return new Vector4(aA.x - aB.x, aA.y - aB.y, aA.z - aB.z, aA.w - aB.w); }
        public static bool operator ==(Vector4 aA, Vector4 aB) { return (aA - aB).sqrMagnitude < 9.99999944E-11f; }
        public static bool operator !=(Vector4 aA, Vector4 aB) { return !(aA == aB); }
        public static implicit operator Vector4(Vector3 aV) { return new Vector4(aV.x, aV.y, aV.z, 0f); }
        public static implicit operator Vector3(Vector4 aV) { return new Vector3(aV.x, aV.y, aV.z); }

        public bool Equals(Vector4 aOther) { return x.Equals(aOther.x) && y.Equals(aOther.y) && z.Equals(aOther.z) && w.Equals(aOther.w); }
        public override bool Equals(object aOther) { return aOther is Vector4 lOther && Equals(lOther); }
        public override int GetHashCode() { return HashCode.Combine(x, y, z, w); }
        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
    }
}
