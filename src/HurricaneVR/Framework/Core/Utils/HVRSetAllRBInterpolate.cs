/*
 * Sets every Rigidbody found at Awake to interpolate, smoothing rendered motion between physics
 * steps.
 */
using UnityEngine;

namespace HurricaneVR.Framework.Core.Utils
{
    public class HVRSetAllRBInterpolate : MonoBehaviour
    {
        public void Awake() {
            // Rigidbodies on inactive objects, or spawned later, keep their own interpolation
            // setting.
            var foundRb = FindObjectsOfType<Rigidbody>();

            foreach (Rigidbody rb in foundRb) {
                rb.interpolation = RigidbodyInterpolation.Interpolate;
            }
        }
    }
}
