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
        /// The same comparison, with no tolerance.
        /// </summary>
        public static bool EsExatamenteIgual(this Vector3 a, Vector3 b, bool Exacto)
        {
            return a.EsExatamenteIgual(b);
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
