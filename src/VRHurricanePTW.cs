/*
 * Starts and stops Unity XR for the player rig and passes the controller configuration to MandosVR
 * and XRRigPTW. StartXR runs a coroutine that initializes the XR loader, then either raises the
 * error event or starts subsystems, enables head tracking and raises the activated event.
 * EntrandoEnVR is true only while that startup runs. The static VRActiva flag raises
 * VRActivaChange only on real changes. StopXR tears down only when initialization has completed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SpatialTracking;
using UnityEngine.XR.Management;
using static MandosVRController;

public class VRHurricanePTW : MonoBehaviour
{
    public MandosVRController MandosVR;
    public HVRCameraRigPTW MainCameraPadre;

    public MandosMandosConfiguracion MandosMandosConfiguracion;
    XRRigPTW XRRigPTW;
    TrackedPoseDriver TrackedPoseDriver;

    /// <summary>
    /// Set in Awake; the static StartXR and StopXR use it, so an instance must have awoken first.
    /// </summary>
    public static VRHurricanePTW Instancia;
    public static HVRPlayerInputsPTW HVRPlayerInputsPTW;
    public static bool SaliendoVR;
    public static bool EntrandoEnVR;
    static bool vractiva;
    public static bool VRActiva
    {
        get => vractiva;
        set
        {
            // Assigning the current value raises nothing, e.g. a failed start setting false when
            // already false.
            if (vractiva != value)
            {
                vractiva = value;
                VRActivaChange?.Invoke(vractiva);
            }
        }
    }

    public delegate void SinArgumentosDelegado();
    public event SinArgumentosDelegado VRActivada;
    public event SinArgumentosDelegado VRDesactivada;
    public event SinArgumentosDelegado VRActivadaError;

    public delegate void BoolDelegate(bool value);
    public static event BoolDelegate VRActivaChange;

    public void Awake()
    {
        if (TrackedPoseDriver == null)
        {
            TrackedPoseDriver = GetComponentInChildren<TrackedPoseDriver>(true);
        }
        // Static, so the first instance that finds one fills it and later instances keep that
        // value.
        if (HVRPlayerInputsPTW == null)
        {
            HVRPlayerInputsPTW = GetComponentInChildren<HVRPlayerInputsPTW>(true);
        }
        Instancia = this;
    }

    public static void StartXR()
    {
        Instancia.StartCoroutine(Instancia.StartXR_int());
    }

    public static void StopXR()
    {
        Instancia.StopXRInt();
    }

    private IEnumerator StartXR_int()
    {
        EntrandoEnVR = true;
        // Every controller type except the Xbox-style mapping enters physics hands before XR
        // loading begins.
        if (MandosMandosConfiguracion.HVRPlayerControllerType != HVRPlayerControllerType.MandosComoMandoXBOX)
        {
            MainCameraPadre.EnterPhysicsHands();
        }
        yield return XRGeneralSettings.Instance.Manager.InitializeLoader();
        // A null active loader means no loader started; the error path still reaches the line that
        // clears EntrandoEnVR.
        if (XRGeneralSettings.Instance.Manager.activeLoader == null)
        {
            VRActiva = false;
            VRActivadaError?.Invoke();
            Debug.LogError("Initializing XR Failed. Check Editor or Player log for details.");
        }
        else
        {
            Debug.Log("Starting XR...");
            XRGeneralSettings.Instance.Manager.StartSubsystems();
            // Uses the driver assigned by Init, which has already run because the coroutine
            // suspended at the loader yield.
            TrackedPoseDriver.enabled = true;
            VRActiva = true;
            VRActivada?.Invoke();
            //Lo he añadido poque si lo pongo sin eso no funciona.
            yield return new WaitForEndOfFrame();
        }
        EntrandoEnVR = false;
    }

    void StopXRInt()
    {
        // Without completed initialization nothing is stopped and no events fire.
        if (XRGeneralSettings.Instance.Manager.isInitializationComplete)
        {
            XRGeneralSettings.Instance.Manager.StopSubsystems();
            // Restores the main camera's aspect ratio to the screen's once the XR display stops.
            Camera.main.ResetAspect();
            XRGeneralSettings.Instance.Manager.DeinitializeLoader();
            VRDesactivada?.Invoke();
            VRActiva = false;
        }
    }

    public void Init(TrackedPoseDriver TrackedPoseDriver,
        HVRCameraRigPTW MainCameraPadre)
    {
        // Passes the serialized field, which the three-argument overload then assigns back to
        // itself.
        Init(TrackedPoseDriver, MainCameraPadre, MandosMandosConfiguracion);
    }

    public void Init(TrackedPoseDriver TrackedPoseDriver,
        HVRCameraRigPTW MainCameraPadre,
        Transform TransformadaAvatar
        )
    {
        // Writes into the serialized configuration before delegating, so it must not be null.
        MandosMandosConfiguracion.TransformadaPlayer = TransformadaAvatar;
        Init(TrackedPoseDriver, MainCameraPadre, MandosMandosConfiguracion);
    }

    public void Init(TrackedPoseDriver TrackedPoseDriver,
        HVRCameraRigPTW MainCameraPadre,
        MandosMandosConfiguracion MandosMandosConfiguracion
        )
    {
        // Receives the argument before the null check below, so MandosVR can get null while the
        // field keeps its old value.
        MandosVR.Init(MandosMandosConfiguracion);
        // Activating first runs Awake if needed, which sets Instancia to this object, and allows
        // the coroutine that StartXR starts on it.
        gameObject.SetActive(true);
        this.MainCameraPadre = MainCameraPadre;
        if (MandosMandosConfiguracion != null)
        {
            this.MandosMandosConfiguracion = MandosMandosConfiguracion;
        }
        if (XRRigPTW == null)
        {
            XRRigPTW = GetComponentInChildren<XRRigPTW>(true);
        }
        if (XRRigPTW != null)
        {
            XRRigPTW.Init(this.MandosMandosConfiguracion);
        }
        StartXR();
        // Runs after StartXR returns, but before the coroutine resumes and enables this driver.
        this.TrackedPoseDriver = TrackedPoseDriver;
    }
}
