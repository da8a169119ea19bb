// Plain stand-in for Unity's math types (Vector2, Vector3, Mathf, Rect, Color), written from this
// project's calls: only the members it uses, with real arithmetic.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Record equality compares components exactly, here and in Vector3, unlike Unity's ==, which
    /// counts very close vectors as equal.
    /// </summary>
    public record struct Vector2(float x, float y)
    {
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public float this[int index]
        {
            get => index == 0 ? x : y;
            set { if (index == 0) x = value; else y = value; }
        }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        /// <summary>Turns a towards b by t of the angle between them; the length goes linearly.</summary>
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            // t is not clamped here, unlike Unity's Vector3.Slerp, which clamps it to the range 0
            // to 1.
            Vector3 from = a.normalized, to = b.normalized;
            float dot = Math.Clamp(Dot(from, to), -1f, 1f);
            float angle = MathF.Acos(dot) * t;
            Vector3 across = (to - from * dot).normalized;
            return (from * MathF.Cos(angle) + across * MathF.Sin(angle)) * (a.magnitude + (b.magnitude - a.magnitude) * t);
        }
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180;
        public static float Sin(float f) => MathF.Sin(f);
        public static float Cos(float f) => MathF.Cos(f);
        public static float Abs(float f) => MathF.Abs(f);
        public static int CeilToInt(float f) => (int)MathF.Ceiling(f);
        public static int Max(int a, int b) => Math.Max(a, b);
    }

    public record struct Rect(float x, float y, float width, float height)
    {
        public Vector2 size => new Vector2(width, height);
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color red => new Color(1, 0, 0, 1);
        public static Color black => new Color(0, 0, 0, 1);
    }
}
