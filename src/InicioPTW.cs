using UnityEngine;
using UnityEngine.SpatialTracking;

/// <summary>
/// Arranque: entra en VR al empezar, actualiza InputPTW una vez por frame antes que sus lectores y
/// sale de VR al cerrar.
/// </summary>
public class InicioPTW : MonoBehaviour
{
    public bool ModoJuego = true;
    public VRHurricanePTW VRHurricanePTW;
    public TrackedPoseDriver TrackedPoseDriver;
    public HVRCameraRigPTW MainCameraPadre;

    void Start()
    {
        VRHurricanePTW.Init(TrackedPoseDriver, MainCameraPadre);
    }

    void Update()
    {
        InputPTW.Update(ModoJuego);
    }

    void OnApplicationQuit()
    {
        VRHurricanePTW.StopXR();
    }
}
