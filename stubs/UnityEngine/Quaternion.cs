// Stand-in for the Unity engine's Quaternion and Matrix4x4: plain rotation and matrix math
// (Euler angles applied Z, then X, then Y; left-handed, +Z forward).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Quaternion : IEquatable<Quaternion>
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float aX, float aY, float aZ, float aW)
        {
            x = aX;
            y = aY;
            z = aZ;
            w = aW;
        }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public Quaternion normalized
        {
            get
            {
                float lLength = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
                return lLength < 1e-12f ? identity : new Quaternion(x / lLength, y / lLength, z / lLength, w / lLength);
            }
        }

        public Vector3 eulerAngles
        {
            get
            {
                Quaternion q = normalized;
                float lM12 = 2f * (q.y * q.z - q.w * q.x);
                float lX, lY, lZ;
                if (Math.Abs(lM12) < 0.999999f)
                {
                    lX = (float)Math.Asin(-lM12);
                    lY = (float)Math.Atan2(2f * (q.x * q.z + q.w * q.y), 1f - 2f * (q.x * q.x + q.y * q.y));
                    lZ = (float)Math.Atan2(2f * (q.x * q.y + q.w * q.z), 1f - 2f * (q.x * q.x + q.z * q.z));
                }
                else
                {
                    lX = lM12 < 0f ? Mathf.PI / 2f : -Mathf.PI / 2f;
                    lY = (float)Math.Atan2(-2f * (q.x * q.z - q.w * q.y), 1f - 2f * (q.y * q.y + q.z * q.z));
                    lZ = 0f;
                }
                return new Vector3(Wrap(lX * Mathf.Rad2Deg), Wrap(lY * Mathf.Rad2Deg), Wrap(lZ * Mathf.Rad2Deg));
            }
            set { this = Euler(value); }
        }

        private static float Wrap(float aDegrees)
        {
            float lResult = aDegrees % 360f;
            if (lResult < 0f)
            {
                lResult += 360f;
            }
            return lResult >= 359.9999f ? 0f : lResult;
        }

        public static Quaternion Euler(float aX, float aY, float aZ)
        {
            return AngleAxis(aY, Vector3.up) * AngleAxis(aX, Vector3.right) * AngleAxis(aZ, Vector3.forward);
        }

        public static Quaternion Euler(Vector3 aEuler)
        {
            return Euler(aEuler.x, aEuler.y, aEuler.z);
        }

        public static Quaternion AngleAxis(float aAngle, Vector3 aAxis)
        {
            Vector3 lAxis = aAxis.normalized;
            float lHalf = aAngle * Mathf.Deg2Rad * 0.5f;
            float lSin = (float)Math.Sin(lHalf);
            return new Quaternion(lAxis.x * lSin, lAxis.y * lSin, lAxis.z * lSin, (float)Math.Cos(lHalf));
        }

        public static Quaternion LookRotation(Vector3 aForward)
        {
            return LookRotation(aForward, Vector3.up);
        }

        public static Quaternion LookRotation(Vector3 aForward, Vector3 aUp)
        {
            Vector3 lForward = aForward.normalized;
            // A zero forward vector gives identity here with no message, where Unity also logs
            // that the look rotation viewing vector is zero.
            if (lForward.sqrMagnitude < 1e-12f)
            {
                return identity;
            }
            Vector3 lRight = Vector3.Cross(aUp, lForward);
            if (lRight.sqrMagnitude < 1e-12f)
            {
                return FromToRotation(Vector3.forward, lForward);
            }
            lRight.Normalize();
            Vector3 lUp = Vector3.Cross(lForward, lRight);
            return FromMatrix(lRight.x, lUp.x, lForward.x, lRight.y, lUp.y, lForward.y, lRight.z, lUp.z, lForward.z);
        }

        internal static Quaternion FromMatrix(float m00, float m01, float m02, float m10, float m11, float m12,
            float m20, float m21, float m22)
        {
            float lTrace = m00 + m11 + m22;
            Quaternion q;
            if (lTrace > 0f)
            {
                float s = (float)Math.Sqrt(lTrace + 1f) * 2f;
                q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
            }
            else if (m00 > m11 && m00 > m22)
            {
                float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
                q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
            }
            else if (m11 > m22)
            {
                float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
                q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
            }
            else
            {
                float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
                q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
            }
            return q.normalized;
        }

        public static Quaternion FromToRotation(Vector3 aFrom, Vector3 aTo)
        {
            Vector3 lFrom = aFrom.normalized;
            Vector3 lTo = aTo.normalized;
            float lDot = Vector3.Dot(lFrom, lTo);
            if (lDot < -0.999999f)
            {
                Vector3 lAxis = Vector3.Cross(Vector3.right, lFrom);
                if (lAxis.sqrMagnitude < 1e-6f)
                {
                    lAxis = Vector3.Cross(Vector3.up, lFrom);
                }
                return AngleAxis(180f, lAxis);
            }
            Vector3 lCross = Vector3.Cross(lFrom, lTo);
            return new Quaternion(lCross.x, lCross.y, lCross.z, 1f + lDot).normalized;
        }

        public static Quaternion Inverse(Quaternion aRotation)
        {
            float lSqr = aRotation.x * aRotation.x + aRotation.y * aRotation.y + aRotation.z * aRotation.z +
                         aRotation.w * aRotation.w;
            if (lSqr < 1e-12f)
            {
                return identity;
            }
            return new Quaternion(-aRotation.x / lSqr, -aRotation.y / lSqr, -aRotation.z / lSqr, aRotation.w / lSqr);
        }

        public static float Dot(Quaternion aA, Quaternion aB)
        {
            return aA.x * aB.x + aA.y * aB.y + aA.z * aB.z + aA.w * aB.w;
        }

        public static float Angle(Quaternion aA, Quaternion aB)
        {
            // Both rotations are normalized before the dot product here, while Unity takes the dot
            // product of the rotations as given.
            float lDot = Math.Min(Math.Abs(Dot(aA.normalized, aB.normalized)), 1f);
            return lDot > 0.999999f ? 0f : (float)Math.Acos(lDot) * 2f * Mathf.Rad2Deg;
        }

        public static Quaternion SlerpUnclamped(Quaternion aA, Quaternion aB, float aT)
        {
            float lDot = Dot(aA, aB);
            if (lDot < 0f)
            {
                aB = new Quaternion(-aB.x, -aB.y, -aB.z, -aB.w);
                lDot = -lDot;
            }
            if (lDot > 0.9995f)
            {
                return LerpUnclamped(aA, aB, aT);
            }
            float lTheta = (float)Math.Acos(lDot);
            float lSin = (float)Math.Sin(lTheta);
            float lWa = (float)Math.Sin((1f - aT) * lTheta) / lSin;
            float lWb = (float)Math.Sin(aT * lTheta) / lSin;
            return new Quaternion(aA.x * lWa + aB.x * lWb, aA.y * lWa + aB.y * lWb, aA.z * lWa + aB.z * lWb,
                aA.w * lWa + aB.w * lWb).normalized;
        }

        public static Quaternion Lerp(Quaternion aA, Quaternion aB, float aT)
        {
            return LerpUnclamped(aA, aB, Mathf.Clamp01(aT));
        }

        public static Quaternion LerpUnclamped(Quaternion aA, Quaternion aB, float aT)
        {
            if (Dot(aA, aB) < 0f)
            {
                aB = new Quaternion(-aB.x, -aB.y, -aB.z, -aB.w);
            }
            return new Quaternion(aA.x + (aB.x - aA.x) * aT, aA.y + (aB.y - aA.y) * aT, aA.z + (aB.z - aA.z) * aT,
                aA.w + (aB.w - aA.w) * aT).normalized;
        }

        public static Quaternion RotateTowards(Quaternion aFrom, Quaternion aTo, float aMaxDegreesDelta)
        {
            float lAngle = Angle(aFrom, aTo);
            return lAngle == 0f ? aTo : SlerpUnclamped(aFrom, aTo, Math.Min(1f, aMaxDegreesDelta / lAngle));
        }

        public static Quaternion operator *(Quaternion aA, Quaternion aB)
        {
            return new Quaternion(
                aA.w * aB.x + aA.x * aB.w + aA.y * aB.z - aA.z * aB.y,
                aA.w * aB.y + aA.y * aB.w + aA.z * aB.x - aA.x * aB.z,
                aA.w * aB.z + aA.z * aB.w + aA.x * aB.y - aA.y * aB.x,
                aA.w * aB.w - aA.x * aB.x - aA.y * aB.y - aA.z * aB.z);
        }

        public static Vector3 operator *(Quaternion aRotation, Vector3 aPoint)
        {
            Vector3 lQ = new Vector3(aRotation.x, aRotation.y, aRotation.z);
            Vector3 lT = 2f * Vector3.Cross(lQ, aPoint);
            return aPoint + aRotation.w * lT + Vector3.Cross(lQ, lT);
        }

        public bool Equals(Quaternion aOther) { return x.Equals(aOther.x) && y.Equals(aOther.y) && z.Equals(aOther.z) && w.Equals(aOther.w); }
        public override bool Equals(object aOther) { return aOther is Quaternion lOther && Equals(lOther); }
        public override int GetHashCode() { return HashCode.Combine(x, y, z, w); }
        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
    }

    [Serializable]
    public struct Matrix4x4 : IEquatable<Matrix4x4>
    {
        public float m00, m10, m20, m30;
        public float m01, m11, m21, m31;
        public float m02, m12, m22, m32;
        public float m03, m13, m23, m33;

        public static Matrix4x4 zero { get { return new Matrix4x4(); } }

        public static Matrix4x4 identity
        {
            get { return new Matrix4x4 { m00 = 1f, m11 = 1f, m22 = 1f, m33 = 1f }; }
        }

        public float this[int aRow, int aColumn]
        {
            get { return this[aRow + aColumn * 4]; }
            set { this[aRow + aColumn * 4] = value; }
        }

        public float this[int aIndex]
        {
            get
            {
                switch (aIndex)
                {
                    case 0: return m00; case 1: return m10; case 2: return m20; case 3: return m30;
                    case 4: return m01; case 5: return m11; case 6: return m21; case 7: return m31;
                    case 8: return m02; case 9: return m12; case 10: return m22; case 11: return m32;
                    case 12: return m03; case 13: return m13; case 14: return m23; case 15: return m33;
                    default: throw new IndexOutOfRangeException();
                }
            }
            set
            {
                switch (aIndex)
                {
                    case 0: m00 = value; break; case 1: m10 = value; break; case 2: m20 = value; break; case 3: m30 = value; break;
                    case 4: m01 = value; break; case 5: m11 = value; break; case 6: m21 = value; break; case 7: m31 = value; break;
                    case 8: m02 = value; break; case 9: m12 = value; break; case 10: m22 = value; break; case 11: m32 = value; break;
                    case 12: m03 = value; break; case 13: m13 = value; break; case 14: m23 = value; break; case 15: m33 = value; break;
                    default: throw new IndexOutOfRangeException();
                }
            }
        }

        public void SetColumn(int aIndex, Vector4 aColumn)
        {
            for (int i = 0; i < 4; i++)
            {
                this[i, aIndex] = aColumn[i];
            }
        }

        public Matrix4x4 inverse
        {
            get { return Inverse(this); }
        }

        public static Matrix4x4 Inverse(Matrix4x4 aMatrix)
        {
            float[] a = new float[16];
            for (int i = 0; i < 16; i++)
            {
                a[i] = aMatrix[i / 4, i % 4];
            }
            float[] inv = new float[16];
            float[] b = (float[])a.Clone();
            for (int i = 0; i < 16; i++)
            {
                inv[i] = i / 4 == i % 4 ? 1f : 0f;
            }
            for (int c = 0; c < 4; c++)
            {
                int lPivot = c;
                for (int r = c + 1; r < 4; r++)
                {
                    if (Math.Abs(b[r * 4 + c]) > Math.Abs(b[lPivot * 4 + c]))
                    {
                        lPivot = r;
                    }
                }
                if (Math.Abs(b[lPivot * 4 + c]) < 1e-12f)
                {
                    return zero;
                }
                for (int k = 0; k < 4; k++)
                {
                    float lTmp = b[c * 4 + k]; b[c * 4 + k] = b[lPivot * 4 + k]; b[lPivot * 4 + k] = lTmp;
                    lTmp = inv[c * 4 + k]; inv[c * 4 + k] = inv[lPivot * 4 + k]; inv[lPivot * 4 + k] = lTmp;
                }
                float lDiv = b[c * 4 + c];
                for (int k = 0; k < 4; k++)
                {
                    b[c * 4 + k] /= lDiv;
                    inv[c * 4 + k] /= lDiv;
                }
                for (int r = 0; r < 4; r++)
                {
                    if (r == c)
                    {
                        continue;
                    }
                    float lFactor = b[r * 4 + c];
                    for (int k = 0; k < 4; k++)
                    {
                        b[r * 4 + k] -= lFactor * b[c * 4 + k];
                        inv[r * 4 + k] -= lFactor * inv[c * 4 + k];
                    }
                }
            }
            Matrix4x4 lResult = new Matrix4x4();
            for (int i = 0; i < 16; i++)
            {
                lResult[i / 4, i % 4] = inv[i];
            }
            return lResult;
        }

        public static Matrix4x4 TRS(Vector3 aPosition, Quaternion aRotation, Vector3 aScale)
        {
            Vector3 lX = aRotation * new Vector3(aScale.x, 0f, 0f);
            Vector3 lY = aRotation * new Vector3(0f, aScale.y, 0f);
            Vector3 lZ = aRotation * new Vector3(0f, 0f, aScale.z);
            Matrix4x4 m = identity;
            m.SetColumn(0, new Vector4(lX.x, lX.y, lX.z, 0f));
            m.SetColumn(1, new Vector4(lY.x, lY.y, lY.z, 0f));
            m.SetColumn(2, new Vector4(lZ.x, lZ.y, lZ.z, 0f));
            m.SetColumn(3, new Vector4(aPosition.x, aPosition.y, aPosition.z, 1f));
            return m;
        }

        public static Matrix4x4 operator *(Matrix4x4 aA, Matrix4x4 aB)
        {
            Matrix4x4 lResult = new Matrix4x4();
            for (int r = 0; r < 4; r++)
            {
                for (int c = 0; c < 4; c++)
                {
                    lResult[r, c] = aA[r, 0] * aB[0, c] + aA[r, 1] * aB[1, c] + aA[r, 2] * aB[2, c] + aA[r, 3] * aB[3, c];
                }
            }
            return lResult;
        }

        public static Vector4 operator *(Matrix4x4 aM, Vector4 aV)
        {
            return new Vector4(
                aM.m00 * aV.x + aM.m01 * aV.y + aM.m02 * aV.z + aM.m03 * aV.w,
                aM.m10 * aV.x + aM.m11 * aV.y + aM.m12 * aV.z + aM.m13 * aV.w,
                aM.m20 * aV.x + aM.m21 * aV.y + aM.m22 * aV.z + aM.m23 * aV.w,
                aM.m30 * aV.x + aM.m31 * aV.y + aM.m32 * aV.z + aM.m33 * aV.w);
        }

        public Vector3 MultiplyPoint3x4(Vector3 aPoint)
        {
            return this * new Vector4(aPoint.x, aPoint.y, aPoint.z, 1f);
        }

        public Vector3 MultiplyVector(Vector3 aVector)
        {
            return this * new Vector4(aVector.x, aVector.y, aVector.z, 0f);
        }

        public bool Equals(Matrix4x4 aOther)
        {
            for (int i = 0; i < 16; i++)
            {
                if (!this[i].Equals(aOther[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public override bool Equals(object aOther) { return aOther is Matrix4x4 lOther && Equals(lOther); }
        public override int GetHashCode() { return HashCode.Combine(m00, m11, m22, m33, m03, m13, m23); }
    }
}
