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
        public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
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

        public void Set(float aX, float aY, float aZ)
        {
            x = aX;
            y = aY;
            z = aZ;
        }

        public void Normalize()
        {
            this = Normalize(this);
        }

        public void Scale(Vector3 aScale)
        {
            this = Scale(this, aScale);
        }

        public static Vector3 Normalize(Vector3 aValue)
        {
            float lMagnitude = aValue.magnitude;
            return lMagnitude > kEpsilon ? aValue / lMagnitude : zero;
        }

        public static float Magnitude(Vector3 aValue) { return aValue.magnitude; }
        public static float SqrMagnitude(Vector3 aValue) { return aValue.sqrMagnitude; }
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

        public static Vector3 Slerp(Vector3 aA, Vector3 aB, float aT)
        {
            aT = Mathf.Clamp01(aT);
            float lLength = Mathf.Lerp(aA.magnitude, aB.magnitude, aT);
            return Quaternion.Slerp(Quaternion.identity, Quaternion.FromToRotation(aA, aB), aT) * aA.normalized * lLength;
        }

        public static Vector3 MoveTowards(Vector3 aCurrent, Vector3 aTarget, float aMaxDelta)
        {
            Vector3 lDelta = aTarget - aCurrent;
            float lDistance = lDelta.magnitude;
            return lDistance <= aMaxDelta || lDistance == 0f ? aTarget : aCurrent + lDelta / lDistance * aMaxDelta;
        }

        public static Vector3 Project(Vector3 aVector, Vector3 aOnNormal)
        {
            float lSqr = aOnNormal.sqrMagnitude;
            return lSqr < 1e-15f ? zero : aOnNormal * (Dot(aVector, aOnNormal) / lSqr);
        }

        public static Vector3 ProjectOnPlane(Vector3 aVector, Vector3 aPlaneNormal)
        {
            return aVector - Project(aVector, aPlaneNormal);
        }

        public static Vector3 Reflect(Vector3 aDirection, Vector3 aNormal)
        {
            return aDirection - 2f * Dot(aDirection, aNormal) * aNormal;
        }

        public static Vector3 ClampMagnitude(Vector3 aVector, float aMaxLength)
        {
            return aVector.sqrMagnitude > aMaxLength * aMaxLength ? aVector.normalized * aMaxLength : aVector;
        }

        public static Vector3 Min(Vector3 aA, Vector3 aB)
        {
            return new Vector3(Math.Min(aA.x, aB.x), Math.Min(aA.y, aB.y), Math.Min(aA.z, aB.z));
        }

        public static Vector3 Max(Vector3 aA, Vector3 aB)
        {
            return new Vector3(Math.Max(aA.x, aB.x), Math.Max(aA.y, aB.y), Math.Max(aA.z, aB.z));
        }

        public static Vector3 SmoothDamp(Vector3 aCurrent, Vector3 aTarget, ref Vector3 aVelocity, float aSmoothTime)
        {
            return SmoothDamp(aCurrent, aTarget, ref aVelocity, aSmoothTime, float.PositiveInfinity, Time.deltaTime);
        }

        public static Vector3 SmoothDamp(Vector3 aCurrent, Vector3 aTarget, ref Vector3 aVelocity, float aSmoothTime,
            float aMaxSpeed, float aDeltaTime)
        {
            float lX = aVelocity.x, lY = aVelocity.y, lZ = aVelocity.z;
            Vector3 lResult = new Vector3(
                Mathf.SmoothDamp(aCurrent.x, aTarget.x, ref lX, aSmoothTime, aMaxSpeed, aDeltaTime),
                Mathf.SmoothDamp(aCurrent.y, aTarget.y, ref lY, aSmoothTime, aMaxSpeed, aDeltaTime),
                Mathf.SmoothDamp(aCurrent.z, aTarget.z, ref lZ, aSmoothTime, aMaxSpeed, aDeltaTime));
            aVelocity = new Vector3(lX, lY, lZ);
            return lResult;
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
        public override int GetHashCode() { return HashCode.Combine(x, y, z); }
        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
        public string ToString(string aFormat) { return "(" + x.ToString(aFormat) + ", " + y.ToString(aFormat) + ", " + z.ToString(aFormat) + ")"; }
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
        public static Vector2 one { get { return new Vector2(1f, 1f); } }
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

        public Vector2 normalized
        {
            get
            {
                float lMagnitude = magnitude;
                return lMagnitude > 1e-5f ? this / lMagnitude : zero;
            }
        }

        public void Set(float aX, float aY)
        {
            x = aX;
            y = aY;
        }

        public static float Dot(Vector2 aA, Vector2 aB) { return aA.x * aB.x + aA.y * aB.y; }
        public static float Distance(Vector2 aA, Vector2 aB) { return (aA - aB).magnitude; }
        public static Vector2 Lerp(Vector2 aA, Vector2 aB, float aT) { aT = Mathf.Clamp01(aT); return aA + (aB - aA) * aT; }
        public static Vector2 Scale(Vector2 aA, Vector2 aB) { return new Vector2(aA.x * aB.x, aA.y * aB.y); }

        public static float Angle(Vector2 aFrom, Vector2 aTo)
        {
            return Vector3.Angle(aFrom, aTo);
        }

        public static Vector2 Min(Vector2 aA, Vector2 aB) { return new Vector2(Math.Min(aA.x, aB.x), Math.Min(aA.y, aB.y)); }
        public static Vector2 Max(Vector2 aA, Vector2 aB) { return new Vector2(Math.Max(aA.x, aB.x), Math.Max(aA.y, aB.y)); }

        public static Vector2 operator +(Vector2 aA, Vector2 aB) { return new Vector2(aA.x + aB.x, aA.y + aB.y); }
        public static Vector2 operator -(Vector2 aA, Vector2 aB) { return new Vector2(aA.x - aB.x, aA.y - aB.y); }
        public static Vector2 operator -(Vector2 aA) { return new Vector2(-aA.x, -aA.y); }
        public static Vector2 operator *(Vector2 aA, float aD) { return new Vector2(aA.x * aD, aA.y * aD); }
        public static Vector2 operator *(float aD, Vector2 aA) { return aA * aD; }
        public static Vector2 operator /(Vector2 aA, float aD) { return new Vector2(aA.x / aD, aA.y / aD); }
        public static bool operator ==(Vector2 aA, Vector2 aB) { return (aA - aB).sqrMagnitude < 9.99999944E-11f; }
        public static bool operator !=(Vector2 aA, Vector2 aB) { return !(aA == aB); }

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

        public Vector4(float aX, float aY, float aZ) : this(aX, aY, aZ, 0f)
        {
        }

        public static Vector4 zero { get { return new Vector4(0f, 0f, 0f, 0f); } }
        public static Vector4 one { get { return new Vector4(1f, 1f, 1f, 1f); } }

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
        public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }

        public static float Dot(Vector4 aA, Vector4 aB) { return aA.x * aB.x + aA.y * aB.y + aA.z * aB.z + aA.w * aB.w; }
        public static Vector4 Lerp(Vector4 aA, Vector4 aB, float aT) { aT = Mathf.Clamp01(aT); return aA + (aB - aA) * aT; }

        public static Vector4 operator +(Vector4 aA, Vector4 aB) { return new Vector4(aA.x + aB.x, aA.y + aB.y, aA.z + aB.z, aA.w + aB.w); }
        public static Vector4 operator -(Vector4 aA, Vector4 aB) { return new Vector4(aA.x - aB.x, aA.y - aB.y, aA.z - aB.z, aA.w - aB.w); }
        public static Vector4 operator *(Vector4 aA, float aD) { return new Vector4(aA.x * aD, aA.y * aD, aA.z * aD, aA.w * aD); }
        public static Vector4 operator /(Vector4 aA, float aD) { return new Vector4(aA.x / aD, aA.y / aD, aA.z / aD, aA.w / aD); }
        public static bool operator ==(Vector4 aA, Vector4 aB) { return (aA - aB).sqrMagnitude < 9.99999944E-11f; }
        public static bool operator !=(Vector4 aA, Vector4 aB) { return !(aA == aB); }
        public static implicit operator Vector4(Vector3 aV) { return new Vector4(aV.x, aV.y, aV.z, 0f); }
        public static implicit operator Vector3(Vector4 aV) { return new Vector3(aV.x, aV.y, aV.z); }
        public static implicit operator Vector4(Vector2 aV) { return new Vector4(aV.x, aV.y, 0f, 0f); }
        public static implicit operator Vector2(Vector4 aV) { return new Vector2(aV.x, aV.y); }

        public bool Equals(Vector4 aOther) { return x.Equals(aOther.x) && y.Equals(aOther.y) && z.Equals(aOther.z) && w.Equals(aOther.w); }
        public override bool Equals(object aOther) { return aOther is Vector4 lOther && Equals(lOther); }
        public override int GetHashCode() { return HashCode.Combine(x, y, z, w); }
        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
    }
}
