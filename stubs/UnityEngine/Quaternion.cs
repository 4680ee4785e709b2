// Stand-in for the Unity engine: Quaternion (rotations; Unity conventions, degrees, Euler order Z then X then Y).
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x; this.y = y; this.z = z; this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        // Rotates the point by the rotation.
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 vAxis = new Vector3(q.x, q.y, q.z);
            Vector3 vT = 2f * Vector3.Cross(vAxis, v);
            return v + q.w * vT + Vector3.Cross(vAxis, vT);
        }

        public static Quaternion Inverse(Quaternion q)
        {
            float fDot = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (fDot <= 0f) return identity;
            return new Quaternion(-q.x / fDot, -q.y / fDot, -q.z / fDot, q.w / fDot);
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 vAxis = axis.normalized;
            if (vAxis.sqrMagnitude == 0f) return identity;
            double dHalf = angle * Mathf.Deg2Rad * 0.5;
            float fSin = (float)Math.Sin(dHalf);
            return new Quaternion(vAxis.x * fSin, vAxis.y * fSin, vAxis.z * fSin, (float)Math.Cos(dHalf));
        }

        // Rotation about z, then x, then y (all in degrees, world axes).
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        // Angles in degrees, each in [0, 360).
        public Vector3 eulerAngles
        {
            get
            {
                double dX = x, dY = y, dZ = z, dW = w;
                double dNorm = dX * dX + dY * dY + dZ * dZ + dW * dW;
                if (dNorm <= 0.0) return Vector3.zero;
                double dScale = 1.0 / Math.Sqrt(dNorm);
                dX *= dScale; dY *= dScale; dZ *= dScale; dW *= dScale;

                double dSinX = 2.0 * (dW * dX - dY * dZ);
                double dM00 = 1.0 - 2.0 * (dY * dY + dZ * dZ);
                double dM01 = 2.0 * (dX * dY - dW * dZ);
                double dAngX, dAngY, dAngZ;
                if (dSinX > 0.9999999)
                {
                    dAngX = Math.PI * 0.5;
                    dAngY = Math.Atan2(dM01, dM00);
                    dAngZ = 0.0;
                }
                else if (dSinX < -0.9999999)
                {
                    dAngX = -Math.PI * 0.5;
                    dAngY = Math.Atan2(-dM01, dM00);
                    dAngZ = 0.0;
                }
                else
                {
                    dAngX = Math.Asin(dSinX);
                    dAngY = Math.Atan2(2.0 * (dW * dY + dX * dZ), 1.0 - 2.0 * (dX * dX + dY * dY));
                    dAngZ = Math.Atan2(2.0 * (dW * dZ + dX * dY), 1.0 - 2.0 * (dX * dX + dZ * dZ));
                }
                return new Vector3(To360(dAngX), To360(dAngY), To360(dAngZ));
            }
            set
            {
                this = Euler(value);
            }
        }

        private static float To360(double dRadians)
        {
            float fDeg = (float)(dRadians * 180.0 / Math.PI);
            fDeg %= 360f;
            if (fDeg < 0f) fDeg += 360f;
            if (fDeg >= 360f) fDeg -= 360f;
            return fDeg;
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            return LookRotation(forward, Vector3.up);
        }

        // Z axis along forward, Y axis as close to upwards as possible. Zero forward gives identity;
        // forward parallel to upwards gives the shortest turn from the Z axis to forward.
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            float fMag = forward.magnitude;
            // This stub returns identity for a zero forward without a message, unlike Unity, which
            // also logs that the look rotation viewing vector is zero.
            if (fMag < 1E-05f) return identity;
            Vector3 vF = forward / fMag;
            Vector3 vR = Vector3.Cross(upwards, vF);
            float fRMag = vR.magnitude;
            if (fRMag < 1E-05f) return FromTo(Vector3.forward, vF);
            vR = vR / fRMag;
            Vector3 vU = Vector3.Cross(vF, vR);
            return FromBasis(vR, vU, vF);
        }

        // Rotation whose matrix has the columns r, u, f (orthonormal).
        private static Quaternion FromBasis(Vector3 r, Vector3 u, Vector3 f)
        {
            double m00 = r.x, m01 = u.x, m02 = f.x;
            double m10 = r.y, m11 = u.y, m12 = f.y;
            double m20 = r.z, m21 = u.z, m22 = f.z;
            double dTrace = m00 + m11 + m22;
            double qx, qy, qz, qw, s;
            if (dTrace > 0.0)
            {
                s = Math.Sqrt(dTrace + 1.0) * 2.0;
                qw = 0.25 * s; qx = (m21 - m12) / s; qy = (m02 - m20) / s; qz = (m10 - m01) / s;
            }
            else if (m00 > m11 && m00 > m22)
            {
                s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2.0;
                qw = (m21 - m12) / s; qx = 0.25 * s; qy = (m01 + m10) / s; qz = (m02 + m20) / s;
            }
            else if (m11 > m22)
            {
                s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2.0;
                qw = (m02 - m20) / s; qx = (m01 + m10) / s; qy = 0.25 * s; qz = (m12 + m21) / s;
            }
            else
            {
                s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2.0;
                qw = (m10 - m01) / s; qx = (m02 + m20) / s; qy = (m12 + m21) / s; qz = 0.25 * s;
            }
            return new Quaternion((float)qx, (float)qy, (float)qz, (float)qw);
        }

        // Shortest rotation taking unit vector a to unit vector b.
        private static Quaternion FromTo(Vector3 a, Vector3 b)
        {
            float fDot = Vector3.Dot(a, b);
            if (fDot < -0.999999f)
            {
                Vector3 vAxis = Vector3.Cross(Vector3.right, a);
                if (vAxis.sqrMagnitude < 1E-06f) vAxis = Vector3.Cross(Vector3.up, a);
                return AngleAxis(180f, vAxis);
            }
            Vector3 vC = Vector3.Cross(a, b);
            Quaternion q = new Quaternion(vC.x, vC.y, vC.z, 1f + fDot);
            float fLen = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / fLen, q.y / fLen, q.z / fLen, q.w / fLen);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
        }
    }
}
