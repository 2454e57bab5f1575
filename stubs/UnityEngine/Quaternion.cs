// Stands in for the Unity engine's Quaternion: left-handed, y up, Euler angles in degrees applied z, then x, then y.
using System;

namespace UnityEngine
{
    public struct Quaternion
    {
        /// <summary>
        /// identity is internal here, while Unity's Quaternion.identity is public.
        /// </summary>
        internal static readonly Quaternion identity = new Quaternion(0f, 0f, 0f, 1f);

        /// <summary>
        /// The components are private here, while Unity exposes x, y, z and w as public fields.
        /// </summary>
        private float x;

        private float y;

        private float z;

        private float w;

        private Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, new Vector3(0f, 1f, 0f)) * AngleAxis(x, new Vector3(1f, 0f, 0f)) * AngleAxis(z, new Vector3(0f, 0f, 1f));
        }

        private static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float half = angle * Mathf.Deg2Rad * 0.5f;
            float sin = Mathf.Sin(half);
            return new Quaternion(axis.x * sin, axis.y * sin, axis.z * sin, Mathf.Cos(half));
        }

        // The rotation that looks along forward, with the world's up.
        public static Quaternion LookRotation(Vector3 forward)
        {
            float yaw = (float)Math.Atan2(forward.x, forward.z);
            float pitch = (float)Math.Atan2(-forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z));
            return Euler(pitch / Mathf.Deg2Rad, yaw / Mathf.Deg2Rad, 0f);
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0f ? -1f : 1f;
            Quaternion q = new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
            float length = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
        }

        /// <summary>
        /// Inverse is an internal instance method here, whereas Unity offers a public static
        /// Quaternion.Inverse.
        /// </summary>
        internal Quaternion Inverse()
        {
            return new Quaternion(-x, -y, -z, w);
        }

        // Degrees from 0 to 360, such that Euler(eulerAngles) is this rotation.
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 forward = this * new Vector3(0f, 0f, 1f);
                float right = (this * new Vector3(1f, 0f, 0f)).y;
                float up = (this * new Vector3(0f, 1f, 0f)).y;
                float pitch = (float)Math.Asin(Mathf.Clamp(-forward.y, -1f, 1f));
                return new Vector3(Degrees(pitch), Degrees((float)Math.Atan2(forward.x, forward.z)), Degrees((float)Math.Atan2(right, up)));
            }
        }

        private static float Degrees(float radians)
        {
            return (radians / Mathf.Deg2Rad % 360f + 360f) % 360f;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x, a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            Vector3 axis = new Vector3(rotation.x, rotation.y, rotation.z);
            Vector3 twice = Vector3.Cross(axis, point) * 2f;
            return point + twice * rotation.w + Vector3.Cross(axis, twice);
        }
    }
}
