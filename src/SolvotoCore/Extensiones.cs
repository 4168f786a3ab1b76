using System;
using UnityEngine;

namespace SolvotoCore
{
    public static class Extensiones
    {
        /// <summary>
        /// Component by component, with no tolerance.
        /// </summary>
        public static bool EsExatamenteIgual(this Vector3 a, Vector3 b)
        {
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        /// <summary>
        /// Exacto false compares as Unity does, within 1e-5.
        /// </summary>
        public static bool EsExatamenteIgual(this Vector3 a, Vector3 b, bool Exacto)
        {
            return Exacto ? a.EsExatamenteIgual(b) : a == b;
        }

        /// <summary>
        /// Both ends count as inside.
        /// </summary>
        public static bool Between(this float valor, float min, float max)
        {
            return valor >= min && valor <= max;
        }

        public static float Round(this float valor, int decimales)
        {
            return (float)Math.Round(valor, decimales);
        }
    }
}
