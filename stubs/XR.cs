// Stand-in for the headset: Unity's XR tracked poses (set by the host), the SpatialTracking
// TrackedPoseDriver that copies a pose into its transform, and XR Management, which starts the
// first loader of the host's list that initializes. A loader is a plain stand-in for a headset.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.XR
{
    public enum XRNode { Head, LeftHand, RightHand }

    public static class InputTracking
    {
        static readonly Dictionary<XRNode, (Vector3, Quaternion)> poses = new();

        /// <summary>Host side: where the device is, relative to the tracking space.</summary>
        public static void SetLocalPose(XRNode node, Vector3 position, Quaternion rotation) => poses[node] = (position, rotation);

        public static Vector3 GetLocalPosition(XRNode node) => poses.TryGetValue(node, out var p) ? p.Item1 : Vector3.zero;
        public static Quaternion GetLocalRotation(XRNode node) => poses.TryGetValue(node, out var p) ? p.Item2 : Quaternion.identity;
    }
}

namespace UnityEngine.SpatialTracking
{
    public class TrackedPoseDriver : MonoBehaviour
    {
        public XR.XRNode poseSource;

        protected virtual void Awake() { }

        protected void Update() => PerformUpdate();

        protected virtual void PerformUpdate()
        {
            transform.localPosition = XR.InputTracking.GetLocalPosition(poseSource);
            transform.localRotation = XR.InputTracking.GetLocalRotation(poseSource);
        }
    }
}

namespace UnityEngine.XR.Management
{
    /// <summary>A headset that starts; the host leaves the list empty for none.</summary>
    public class XRLoader
    {
        public bool Initialize() => true;
    }

    public class XRManagerSettings
    {
        public List<XRLoader> loaders = new();
        public XRLoader activeLoader { get; private set; }
        public bool isInitializationComplete { get; private set; }

        public IEnumerator InitializeLoader()
        {
            yield return null;
            activeLoader = loaders.Find(l => l.Initialize());
            isInitializationComplete = activeLoader != null;
        }

        public void StartSubsystems() { }
        public void StopSubsystems() { }

        public void DeinitializeLoader()
        {
            activeLoader = null;
            isInitializationComplete = false;
        }
    }

    public class XRGeneralSettings
    {
        public static XRGeneralSettings Instance { get; set; } = new();
        public XRManagerSettings Manager = new();
    }
}
