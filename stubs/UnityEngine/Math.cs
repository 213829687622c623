// Stand-in for Unity: vectors, rotations about z (all that this 2D game uses), Mathf, Random and Color.
using System;

namespace UnityEngine {
    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0f, 0f); } }
        public float magnitude { get { return MathF.Sqrt(x * x + y * y); } }
        public Vector2 normalized { get { float m = magnitude; return m > 1E-05f ? this / m : zero; } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
        public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).magnitude < 1E-05f; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public override string ToString() { return $"({x:F2}, {y:F2})"; }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 right { get { return new Vector3(1f, 0f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    /// <summary>
    /// Only a rotation about z, kept as its angle in degrees.
    /// </summary>
    public struct Quaternion {
        private float angle;

        public static Quaternion identity { get { return new Quaternion(); } }
        public Vector3 eulerAngles { get { return new Vector3(0f, 0f, (angle % 360f + 360f) % 360f); } }

        /// <summary>
        /// Keeps only z and drops x and y, unlike Unity, which builds a full 3D rotation from all
        /// three angles.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) { return new Quaternion { angle = z }; }
        public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }
        public static Quaternion Inverse(Quaternion q) { return Euler(0f, 0f, -q.angle); }

        // Turns the short way round, t of the way.
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
            float delta = ((b.angle - a.angle) % 360f + 540f) % 360f - 180f;
            return Euler(0f, 0f, a.angle + delta * Math.Clamp(t, 0f, 1f));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) { return Euler(0f, 0f, a.angle + b.angle); }

        public static Vector3 operator *(Quaternion q, Vector3 v) {
            float cos = MathF.Cos(q.angle * Mathf.Deg2Rad), sin = MathF.Sin(q.angle * Mathf.Deg2Rad);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }
    }

    public static class Mathf {
        public const float Rad2Deg = 57.29578f;
        public const float Deg2Rad = 0.017453292f;

        public static float Sin(float f) { return MathF.Sin(f); }
        public static float Cos(float f) { return MathF.Cos(f); }
        public static float Atan2(float y, float x) { return MathF.Atan2(y, x); }

        // As in Unity: below min gives min, otherwise above max gives max, even when min > max.
        public static float Clamp(float value, float min, float max) {
            if (value < min) { value = min; } else if (value > max) { value = max; }
            return value;
        }

        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
    }

    public static class Random {
        /// <summary>
        /// Unity's Random.InitState has no counterpart here, so the sequence can't be seeded
        /// through this class.
        /// </summary>
        private static readonly System.Random generator = new System.Random();

        // The upper bound is excluded.
        public static int Range(int minInclusive, int maxExclusive) {
            return minInclusive < maxExclusive ? generator.Next(minInclusive, maxExclusive) : minInclusive;
        }

        /// <summary>
        /// NextDouble stays below 1, so maxInclusive itself is never returned, although Unity's
        /// float Range can return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) {
            return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
        }
    }

    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1f, 1f, 1f); } }
        public static Color red { get { return new Color(1f, 0f, 0f); } }
    }
}
