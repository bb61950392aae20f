// Stand-in for Unity's maths, time and random (UnityEngine: Vector2, Vector3, Quaternion, Mathf, Color,
// Time, Random). Quaternion keeps its rotation as Euler angles: nothing here composes rotations.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero => default;
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({Vector3.F(x)}, {Vector3.F(y)})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => default;
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime) =>
            new Vector3(Mathf.SmoothDamp(current.x, target.x, ref currentVelocity.x, smoothTime),
                        Mathf.SmoothDamp(current.y, target.y, ref currentVelocity.y, smoothTime),
                        Mathf.SmoothDamp(current.z, target.z, ref currentVelocity.z, smoothTime));

        internal static string F(float v) => (Math.Round(v, 2) + 0.0).ToString(CultureInfo.InvariantCulture);
        public override string ToString() => $"({F(x)}, {F(y)}, {F(z)})";
    }

    public struct Quaternion
    {
        Vector3 euler;

        public static Quaternion identity => default;
        /// <summary>
        /// Angles are kept as given modulo 360, so Euler(0, -90, 0).eulerAngles.y is -90 here,
        /// while Unity always reports angles between 0 and 360, giving 270.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { euler = new Vector3(x % 360, y % 360, z % 360) };
        public Vector3 eulerAngles => euler;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white => new Color(1, 1, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
        public static int RoundToInt(float f) => (int)Math.Round(f);

        // A critically damped spring toward target, solved exactly over one frame.
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            // There is no maxSpeed argument and no check that stops the value from passing the
            // target, both of which Unity's SmoothDamp has.
            float omega = 2f / Math.Max(0.0001f, smoothTime), t = Time.deltaTime;
            float c1 = current - target, c2 = currentVelocity + omega * c1, decay = (float)Math.Exp(-omega * t);
            currentVelocity = (c2 - omega * (c1 + c2 * t)) * decay;
            return target + (c1 + c2 * t) * decay;
        }
    }

    public static class Time
    {
        public static float time => (float)Driver.now;
        public static float deltaTime => Driver.frame;
        /// <summary>
        /// This equals deltaTime here; Unity's smoothDeltaTime is smoothed over recent frames.
        /// </summary>
        public static float smoothDeltaTime => Driver.frame;
    }

    public static class Random
    {
        internal static System.Random rng = new System.Random();

        // max excluded
        public static int Range(int min, int max) => rng.Next(min, max);
    }
}
