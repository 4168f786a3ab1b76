// Stand-in for Unity's maths types and Transform: vectors, quaternions (Euler in z, x, y order,
// eulerAngles back in 0..360), colours and the transform hierarchy without scale.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new(0, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new(0, 0, 0);
        public static Vector3 forward => new(0, 0, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new(a.x / d, a.y / d, a.z / d);
        // As in Unity, equal when closer than 1e-5.
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        /// <summary>
        /// Equals uses the approximate == here, so Assert.Equal on Vector3 passes within 1e-5;
        /// Unity's Vector3.Equals compares the three components exactly.
        /// </summary>
        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new(0, 0, 0, 1);

        const float Rad = MathF.PI / 180f;

        // Rotates z degrees around z, then x around x, then y around y.
        public static Quaternion Euler(float x, float y, float z)
        {
            Quaternion Eje(float a, float ex, float ey, float ez) => new(ex * MathF.Sin(a * Rad / 2), ey * MathF.Sin(a * Rad / 2), ez * MathF.Sin(a * Rad / 2), MathF.Cos(a * Rad / 2));
            return Eje(y, 0, 1, 0) * Eje(x, 1, 0, 0) * Eje(z, 0, 0, 1);
        }

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        public Vector3 eulerAngles
        {
            get
            {
                float sx = Math.Clamp(2 * (w * x - y * z), -1f, 1f);
                float ex = MathF.Asin(sx), ey, ez;
                if (MathF.Abs(sx) > 0.99999f)
                {
                    ey = MathF.Atan2(2 * (w * y - x * z), 1 - 2 * (y * y + z * z));
                    ez = 0;
                }
                else
                {
                    ey = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                    ez = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                }
                static float Grados(float r) { var g = r / Rad % 360f; if (g < 0) g += 360f; return g > 359.9999f ? 0 : g; }
                return new Vector3(Grados(ex), Grados(ey), Grados(ez));
            }
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var p = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(p.x, p.y, p.z);
        }

        internal Quaternion Inversa => new(-x, -y, -z, w);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Sign(float f) => f >= 0 ? 1 : -1;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color green => new(0, 1, 0, 1);
        public static Color white => new(1, 1, 1, 1);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> hijos = new();
        Vector3 posicionLocal;
        Quaternion rotacionLocal = Quaternion.identity;

        public Transform parent { get; private set; }

        public void SetParent(Transform p)
        {
            var pos = position;
            var rot = rotation;
            parent?.hijos.Remove(this);
            parent = p;
            p?.hijos.Add(this);
            rotation = rot;
            position = pos;
        }

        public Vector3 localPosition { get => posicionLocal; set => posicionLocal = value; }
        public Quaternion localRotation { get => rotacionLocal; set => rotacionLocal = value; }
        public Vector3 localEulerAngles { get => rotacionLocal.eulerAngles; set => rotacionLocal = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parent == null ? posicionLocal : parent.position + parent.rotation * posicionLocal;
            set => posicionLocal = parent == null ? value : parent.rotation.Inversa * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? rotacionLocal : parent.rotation * rotacionLocal;
            set => rotacionLocal = parent == null ? value : parent.rotation.Inversa * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }
    }
}
