// Stands in for the Unity engine's Mathf.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180.0);

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Sign(float f)
        {
            return f >= 0f ? 1f : -1f;
        }

        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }

        public static float Cos(float f)
        {
            return (float)Math.Cos(f);
        }

        public static float Max(float a, float b)
        {
            return Math.Max(a, b);
        }

        public static float Clamp(float value, float min, float max)
        {
            return Math.Min(Math.Max(value, min), max);
        }

        public static float Clamp01(float value)
        {
            return Clamp(value, 0f, 1f);
        }

        // The shortest turn from current to target, in degrees from -180 to 180.
        public static float DeltaAngle(float current, float target)
        {
            float delta = ((target - current) % 360f + 360f) % 360f;
            return delta > 180f ? delta - 360f : delta;
        }

        // One frame of a critically damped spring toward target, within about a tenth of the way after smoothTime; it stops at target rather than pass it.
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            float omega = 4f / smoothTime;
            float deltaTime = Time.deltaTime;
            float offset = current - target;
            float slope = currentVelocity + omega * offset;
            float decay = (float)Math.Exp(-omega * deltaTime);
            float next = target + (offset + slope * deltaTime) * decay;
            currentVelocity = (currentVelocity - omega * slope * deltaTime) * decay;
            if ((target - current) * (next - target) > 0f)
            {
                next = target;
                currentVelocity = 0f;
            }
            return next;
        }
    }
}
