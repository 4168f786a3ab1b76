using HurricaneVR.Framework.Core.Player;
using System.Collections;
using UnityEngine;
using UnityEngine.XR;

/// <summary>
/// Este se encuentra en las manos de los mandos, es donde se engancha todo. Cabeza, mando y controller
/// </summary>
public class XRRigPTW : MonoBehaviour
{
    public HVRCameraRigPTW MainCameraPadre;
    public HVRTeleporterPTW HVRTeleporter;
    public HVRPlayerControllerPTW PlayerController;
    public HVRJointHand PhysicsLeftHand;
    public HVRJointHand PhysicsRightHand;

    public XRManosPTW[] Manos;

    /// <summary>
    /// Reset to false only in BeforeTelepor. Any BeforeTeleportEvent listener can set it to true
    /// through the ref argument, and while it is true AfterTeleport does nothing at all.
    /// </summary>
    static bool CancelTeleport;
    public delegate void Vertor3Delegate(Vector3 PositionToTeleport);
    public delegate void BoolActionDelegate(ref bool Cancel);

    public static HVRPlayerControllerType HVRPlayerControllerType
    {
        get => Instancia.PlayerController.HVRPlayerControllerType;
        set
        {
            // Writes to the player controller only when the type really changes.
            if (HVRPlayerControllerType != value)
            {
                Instancia.PlayerController.HVRPlayerControllerType = value;
            }
        }
    }

    public static RotationType RotationType
    {
        get => Instancia.PlayerController.RotationType;
    }

    public static event Vertor3Delegate AfterTeleportEvent;
    public static event BoolActionDelegate BeforeTeleportEvent;

    public static XRRigPTW Instancia;

    public static bool VRPTWActiva;
    /// <summary>
    /// Esto se hizo porque en el editor de unity, al seleccionar un objeto si es un modelo, podías hacer click
    /// en el nombre de la propiedad (por ejemplo el componente MeshRenderer), podías mover el objeto hacia la 
    /// derecha, y veías los subobjetos que conformaban el modelo 3D. al seleccionar uno de estos objetos el objeto XRRigPTW se enloquecia
    /// lo ponía en posciones absurdasy se buggeaba, esto se hizo para evitarlo
    /// </summary>
    internal static bool SeleccionandoSubAssets;

    /// <summary>
    /// lo hice para temas de edicionde player en unity, y en el caso de que aspectos como la dirección en la que miraba
    /// el jugador al empezar interfeieran con la posición en el mapa del jugador
    /// </summary>
    public Transform TransformadaPlayer;

    /// <summary>
    /// Write-only. It shows or hides every entry in Manos, so Manos must not be null.
    /// </summary>
    public static bool MostrarManos
    {
        set
        {
            int Count = Instancia.Manos.Length;
            for (int Indice = 0; Indice < Count; Indice++)
            {
                Instancia.Manos[Indice].MostrarManos(value);
            }
        }
    }

    /// <summary>
    /// Every static member goes through Instancia, so calling any of them before this Awake throws
    /// NullReferenceException. If there are several rigs, the last one to wake wins.
    /// </summary>
    private void Awake()
    {
        Instancia = this;
        HVRTeleporter.BeforeTeleport.AddListener(BeforeTeleport);
        HVRTeleporter.AfterTeleport.AddListener(AfterTeleport);
        HVRTeleporter.AfterTeleport.AddListener(PlayerController.AfterTeleport);
        VRHurricanePTW.VRActivaChange += Activa => VRPTWActiva = Activa;
    }

    public void Init(bool ManosOperativas, bool MandosOpertativos, bool ManosVisibles, bool MandosVisibles, HVRPlayerControllerType HVRPlayerControllerType,
        Transform TransformadaPlayer
        )
    {
        // MandosComoMandoXBOX deactivates the whole rig. Hands, the player controller and
        // TransformadaPlayer are then left untouched.
        if (HVRPlayerControllerType != HVRPlayerControllerType.MandosComoMandoXBOX)
        {
            this.TransformadaPlayer = TransformadaPlayer;
            int Count = Instancia.Manos.Length;
            for (int Indice = 0; Indice < Count; Indice++)
            {
                Instancia.Manos[Indice].Init(ManosOperativas, MandosOpertativos, ManosVisibles, MandosVisibles);
            }
            PlayerController.Init(HVRPlayerControllerType, TransformadaPlayer);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Rotation is Euler angles in degrees, applied by Quaternion.Euler as z, then x, then y.
    /// </summary>
    public static void SetPositionRotationPlayer(Vector3 Position, Vector3 Rotation)
    {
        SetPositionRotationPlayer(Position, Quaternion.Euler(Rotation));
    }

    public static void SetPositionRotationPlayer(Vector3 Position, Quaternion Rotation)
    {
        Instancia.PlayerController.SetPositionAndRotation(Position, Rotation);
    }

    /// <summary>
    /// Zero local position and angles make the camera rig sit exactly on the player controller and
    /// turn with it.
    /// </summary>
    internal void EnterPhysicsHands(HVRCameraRigPTW hVRCameraRigPTW)
    {
        hVRCameraRigPTW.transform.SetParent(PlayerController.transform);
        hVRCameraRigPTW.transform.localPosition = Vector3.zero;
        hVRCameraRigPTW.transform.localEulerAngles = Vector3.zero;
    }

    internal void Init(MandosMandosConfiguracion MandosMandosConfiguracion)
    {
        Init(MandosMandosConfiguracion.ManosOperativas, MandosMandosConfiguracion.MandosOpertativos, MandosMandosConfiguracion.ManosVisibles,
            MandosMandosConfiguracion.MandosVisibles, MandosMandosConfiguracion.HVRPlayerControllerType, MandosMandosConfiguracion.TransformadaPlayer
            );
    }

    /// <summary>
    /// Each physics hand is moved straight onto its target before its target state is saved, so
    /// both are saved from the same place.
    /// </summary>
    public void UpdatePhysicsHands()
    {
        PhysicsLeftHand.transform.position = PhysicsLeftHand.Target.position;
        PhysicsRightHand.transform.position = PhysicsRightHand.Target.position;
        PhysicsLeftHand.SaveTargetState();
        PhysicsRightHand.SaveTargetState();
    }

    /// <summary>
    /// For the two Maracas types, listeners get the destination before TransformadaPlayer is moved,
    /// so they still see the old position. HurricaneSoloManosyMandos and any other type only update
    /// and hide the hands.
    /// </summary>
    public static void AfterTeleport()
    {
        if (!CancelTeleport)
        {
            switch (HVRPlayerControllerType)
            {
                case HVRPlayerControllerType.Maracas2InputPTW:
                    AfterTeleportEvent?.Invoke(Instancia.HVRTeleporter.TeleportDestination);
                    Instancia.TransformadaPlayer.position = Instancia.HVRTeleporter.TeleportDestination;
                    break;
                case HVRPlayerControllerType.Maracas2InputPTWyFinalIK:
                    AfterTeleportEvent?.Invoke(Instancia.HVRTeleporter.TeleportDestination);
                    Instancia.TransformadaPlayer.position = Instancia.HVRTeleporter.TeleportDestination;
                    break;
                case HVRPlayerControllerType.HurricaneSoloManosyMandos:
                    break;
            }
            Instancia.UpdatePhysicsHands();
            Instancia.OcultarManosInt();
        }
    }

    void OcultarManosInt()
    {
        StartCoroutine(Instancia.OcultarManosCorrutina());
    }

    /// <summary>
    /// Hides the hands for 0.5 s. A second teleport within that time starts a new coroutine, and
    /// the first one can show the hands again early.
    /// </summary>
    public IEnumerator OcultarManosCorrutina()
    {
        MostrarManos = false;
        yield return new WaitForSeconds(0.5f);
        MostrarManos = true;
    }

    public void BeforeTeleport(Vector3 Position)
    {
        BeforeTelepor();
    }

    /// <summary>
    /// Clears the cancel flag, then asks the listeners. Later listeners see the value that earlier
    /// ones left.
    /// </summary>
    public static void BeforeTelepor()
    {
        CancelTeleport = false;
        BeforeTeleportEvent?.Invoke(ref CancelTeleport);
    }
}
