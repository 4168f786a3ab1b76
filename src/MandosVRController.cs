/*
 * Turns HurricaneVR controller state into game input once per frame while VR is active.
 * InputPTW.AfterValuesUpdate drives the work and writes static InputPTW fields, either as a
 * virtual mouse or as movement, jump, sprint and teleport, plus fire buttons in both modes. It
 * then copies them into the HVRPlayerControlsPTW snapshot and hands that to
 * MandosMandosConfiguracion.UpdateMandosAnim. Controller visibility depends on the static
 * MandosPadre and configuration, which must both be set before Init runs or VRActiva changes.
 */
#pragma warning disable CS1591, IDE1006

using System;
using UnityEngine;
using SolvotoCore;
using HurricaneVR.Framework.ControllerInput;
using HurricaneVR.Framework.Shared;
using HurricaneVR.Framework.Core.Player;


public class MandosVRController : MonoBehaviour
{

    public bool CanFly = true;
    public bool CanJump = true;
    public bool ModoRatonVirtual = true;
    public bool PermitirRatonVirtual = true;
    public bool CanSprint = true;
    public bool CanFire1 = true;
    public bool CanFire2 = true;
    /// <summary>
    /// Holds the frame number last processed. Extra AfterValuesUpdate calls within the same frame
    /// are skipped.
    /// </summary>
    public int Frame0 = 0;

    public HVRPlayerInputs HVRPlayerInputs;
    public HVRPlayerControlsPTW HVRPlayerControlsPTW;
    /// <summary>
    /// Static and shared by every instance; each Init replaces it.
    /// </summary>
    public static MandosMandosConfiguracion MandosMandosConfiguracion;
    /// <summary>
    /// Scratch button state reused in turn for jump, sprint and fire reads.
    /// </summary>
    HVRButtonState Boton;

    /// <summary>
    /// Behaviour of rotation used currently used.
    /// </summary>
    [Header("Turning")]
    public RotationType RotationType = RotationType.Snap;


    /// <summary>
    /// Turn speed in degrees.
    /// </summary>
    public float SmoothTurnSpeed = 90f;

    /// <summary>
    /// Minimum axis value to smooth turn
    /// </summary>
    public float SmoothTurnThreshold = .1f;
    /// <summary>
    /// Amount in degrees to snap on left or right
    /// </summary>
    public float SnapAmount = 15f;
    /// <summary>
    /// Axis value for snap turning to be considered valid while snap turning.
    /// </summary>
    [Tooltip("Axis threshold to be considered valid for snap turning.")]
    public float SnapThreshold = 0.75f;
    /// <summary>
    /// The previous horizontal turn value, kept so a snap happens only when the stick crosses the
    /// threshold.
    /// </summary>
    float _previousTurnAxis;


    /// <summary>
    /// The controllers' parent object, assigned by MadosPadreControllerPTW on Awake and toggled by
    /// UpdateMandosVisibles.
    /// </summary>
    public static GameObject MandosPadre;

    static bool _VRActiva;
    /// <summary>
    /// Setting this also refreshes controller visibility. Awake hooks it to
    /// VRHurricanePTW.VRActivaChange.
    /// </summary>
    public static bool VRActiva
    {
        get => _VRActiva;
        set
        {
            _VRActiva = value;
            UpdateMandosVisibles();
        }
    }

    public void Init(MandosMandosConfiguracion MandosMandosConfiguracion1)
    {

        MandosMandosConfiguracion = MandosMandosConfiguracion1;

        UpdateMandosVisibles();
    }

    /// <summary>
    /// The parent is active only when the configuration wants visible controllers and VR is active.
    /// For example, visible with VR off stays hidden.
    /// </summary>
    public static void UpdateMandosVisibles()
    {
        MandosPadre.SetActive(MandosMandosConfiguracion.MandosVisibles && _VRActiva);
    }

    /// <summary>
    /// Clears the InputPTW rotation outputs on every call, so readers see a non-zero snap only on
    /// the frame it happens. Unlike the player controller's version, this one covers
    /// MandosComoMandoXBOX and records _previousTurnAxis itself on both paths. With threshold 0.75,
    /// a previous value of 0.1 and a current one of -0.9, it rotates by -SnapAmount. Nothing more
    /// happens until the stick drops back below 0.75.
    /// </summary>
    protected void HandleSnapRotation()
    {
        InputPTW.RotaconVR_Quarternion = Quaternion.identity;
        InputPTW.RotaconVR_Euler = Vector3.zero;
        switch (MandosMandosConfiguracion.HVRPlayerControllerType)
        {
            case HVRPlayerControllerType.HurricaneSoloManosyMandos:
                return;
            case HVRPlayerControllerType.Maracas2InputPTW:
            case HVRPlayerControllerType.Maracas2InputPTWyFinalIK:
            case HVRPlayerControllerType.MandosComoMandoXBOX:
                break;
            default:
                return;
        }

        var turnAxis = HVRPlayerInputs.GetTurnAxis().x;
        if (Math.Abs(turnAxis) < SnapThreshold || Mathf.Abs(_previousTurnAxis) > SnapThreshold)
        {
            _previousTurnAxis = turnAxis;
            return;
        }
        _previousTurnAxis = turnAxis;
        var turnAmount = Quaternion.Euler(0f, Mathf.Sign(turnAxis) * SnapAmount, 0f);
        InputPTW.RotaconVR_Euler = turnAmount.eulerAngles;
        InputPTW.RotaconVR_Quarternion = turnAmount;

        // Applies the same snap to the configured player transform about its local up axis.
        MandosMandosConfiguracion.TransformadaPlayer.rotation *= turnAmount;

        if (!InputPTW.RotaconVR_Euler.EsExatamenteIgual(Vector3.zero, true))
        {
            DebugPTW.Log("Rotacion Local HandleSnapRotation: " + MandosMandosConfiguracion.TransformadaPlayer.localEulerAngles.ToString());
        }
    }

    private void Awake()
    {
        // AfterValuesUpdate is the only driver of the per-frame work; OnDestroy removes it.
        InputPTW.AfterValuesUpdate += InputPTW_AfterValuesUpdate;
        VRHurricanePTW.VRActivaChange += Activa => VRActiva = Activa;
    }

    private void OnDestroy()
    {
        InputPTW.AfterValuesUpdate -= InputPTW_AfterValuesUpdate;
    }

    private void InputPTW_AfterValuesUpdate(bool ModoJuego)
    {
        // With VR inactive, InputPTW is left as other input sources set it.
        if (!VRActiva) return;


        // Rotation and all input reads run at most once per frame.
        if (Time.frameCount != Frame0)
        {
            HandleSnapRotation();
            Frame0 = Time.frameCount;



            // On the frame it is pressed, the left primary button toggles virtual-mouse mode. When
            // the mode is not permitted, it is forced off.
            if (PermitirRatonVirtual)
            {
                if (HVRController.GetButtonState(HVRHandSide.Left, HVRButtons.Primary).JustActivated)
                {
                    ModoRatonVirtual = !ModoRatonVirtual;
                }
            }
            else ModoRatonVirtual = false;

            // The right stick's y drives the wheel and the left stick drives mouse delta. Both are
            // packed into a camera offset of (delta x, delta y, wheel y). Movement, jump and
            // sprint fields are not written in this branch, so they keep their earlier values.
            if (ModoRatonVirtual)
            {
                InputPTW.MouseWheel = new Vector2(0f, HVRPlayerInputs.TurnAxis.y);
                InputPTW.MouseDelta = new Vector2(HVRPlayerInputs.MovementAxis.x, HVRPlayerInputs.MovementAxis.y);
                InputPTW.CamaraOffset = new Vector3(InputPTW.MouseDelta.x, InputPTW.MouseDelta.y, InputPTW.MouseWheel.y);


                if (HVRController.GetButtonState(HVRHandSide.Left, HVRButtons.Secondary).JustActivated)
                {
                    // Only ever set to true here; this method never clears it.
                    InputPTW.CamaraOffsetReset = true;
                }
            }
            else
            {
                // Teleport aiming is on while the right stick's y is below -0.9. During teleport,
                // horizontal look is zeroed; otherwise values inside -0.3..0.3 are dropped as a
                // dead zone, so 0.25 gives 0 and 0.5 gives 0.5.
                InputPTW.TeletransporteActivo = HVRPlayerInputs.TurnAxis.y < -0.9f;
                if (InputPTW.TeletransporteActivo)
                {
                    InputPTW.Mouse_X = 0f;
                }
                else
                {
                    InputPTW.Mouse_X = HVRPlayerInputs.TurnAxis.x.Between(-0.3f, 0.3f) ? 0f : HVRPlayerInputs.TurnAxis.x;
                }

                InputPTW.Vertical = HVRPlayerInputs.MovementAxis.y;
                // Sideways movement comes from the stick only when DesplazamientoLateral is set;
                // otherwise Horizontal keeps its current value.
                InputPTW.Horizontal = MandosMandosConfiguracion.DesplazamientoLateral ? HVRPlayerInputs.MovementAxis.x : InputPTW.Horizontal;


                InputPTW.JoyStick_Derecho = new Vector2(HVRPlayerInputs.TurnAxis.x, HVRPlayerInputs.TurnAxis.y);
                InputPTW.JoyStick_Izquierdo = new Vector2(HVRPlayerInputs.MovementAxis.x, HVRPlayerInputs.MovementAxis.y);
                // Any exception while reading trigger and grip values is swallowed. Fields not yet
                // assigned then keep their previous values.
                try
                {
                    InputPTW.GatilloIzquierdo = HVRController.GetButtonState(HVRHandSide.Left, HVRButtons.Trigger).Value;
                    InputPTW.GatilloDerecho = HVRController.GetButtonState(HVRHandSide.Right, HVRButtons.Trigger).Value;
                    InputPTW.GripIzquierdo = HVRController.GetButtonState(HVRHandSide.Left, HVRButtons.Grip).Value;
                    InputPTW.GripDerecho = HVRController.GetButtonState(HVRHandSide.Right, HVRButtons.Grip).Value;
                }
                catch (Exception) { }


                InputPTW.throttleAxis = InputPTW.Horizontal;
                InputPTW.brakeAxis = InputPTW.Vertical;

                InputPTW.HandBreak = HVRPlayerInputs.IsLeftTriggerHoldActive;


                MandosMandosConfiguracion.VRTeleporter.UpdateTeleporterActivo();


                // This method only raises Fly_Down, when the right force grab activates; it never
                // clears it.
                if (CanFly && HVRPlayerInputs.IsRightForceGrabActivated)
                {
                    InputPTW.Fly_Down = true;
                }

                // Jump comes from the right secondary button. Jump is true on the press frame as
                // well as while held, and all three flags are cleared when jumping is disabled.
                if (CanJump)
                {
                    Boton = HVRController.GetButtonState(HVRHandSide.Right, HVRButtons.Secondary);
                    InputPTW.Jump_Up = Boton.JustDeactivated;
                    InputPTW.Jump_Down = Boton.JustActivated;
                    InputPTW.Jump = Boton.Active || Boton.JustActivated;
                }
                else
                {
                    InputPTW.Jump_Up = false;
                    InputPTW.Jump_Down = false;
                    InputPTW.Jump = false;
                }
                // Sprint mirrors the jump logic on the left grip.
                if (CanSprint)
                {
                    Boton = HVRController.GetButtonState(HVRHandSide.Left, HVRButtons.Grip);
                    InputPTW.Sprint_up = Boton.JustDeactivated;
                    InputPTW.Sprint_down = Boton.JustActivated;
                    InputPTW.Sprint = Boton.Active || Boton.JustActivated;
                }
                else
                {
                    InputPTW.Sprint_up = false;
                    InputPTW.Sprint_down = false;
                    InputPTW.Sprint = false;
                }
            }
            // Fire buttons are read in both modes: Fire1 from the right trigger and Fire2 from the
            // left trigger.
            if (CanFire1)
            {
                Boton = HVRController.GetButtonState(HVRHandSide.Right, HVRButtons.Trigger);
                InputPTW.Fire1_Down = Boton.JustActivated;
                InputPTW.Fire1 = Boton.Active || Boton.JustActivated;
            }
            else
            {
                InputPTW.Fire1_Down = false;
                InputPTW.Fire1 = false;
            }
            if (CanFire2)
            {
                Boton = HVRController.GetButtonState(HVRHandSide.Left, HVRButtons.Trigger);
                InputPTW.Fire2_Down = Boton.JustActivated;
                InputPTW.Fire2 = Boton.Active || Boton.JustActivated;
            }
            else
            {
                InputPTW.Fire2_Down = false;
                InputPTW.Fire2 = false;
            }

            HVRPlayerControlsPTW.Horizontal = InputPTW.Horizontal;
            HVRPlayerControlsPTW.Vertical = InputPTW.Vertical;
            HVRPlayerControlsPTW.Jump_Down = InputPTW.Jump_Down;
            HVRPlayerControlsPTW.Jump = InputPTW.Jump;
            HVRPlayerControlsPTW.Jump_Up = InputPTW.Jump_Up;
            HVRPlayerControlsPTW.Sprint_down = InputPTW.Sprint_down;
            HVRPlayerControlsPTW.Sprint = InputPTW.Sprint;
            // On the press frame the left grip label turns green with "Fly Sprinting..."; on
            // release it returns to white "Fly Sprint".
            if (HVRPlayerControlsPTW.Sprint && HVRPlayerControlsPTW.Sprint_down)
            {
                HVRCameraRigPTW.ShowCanvasMando("Fly Sprinting...", Color.green, TipoManoMando.Izquierda, TipoCanvarMandoBoton.Grip);
            }
            HVRPlayerControlsPTW.Sprint_up = InputPTW.Sprint_up;
            if (HVRPlayerControlsPTW.Sprint_up)
            {
                HVRCameraRigPTW.ShowCanvasMando("Fly Sprint", Color.white, TipoManoMando.Izquierda, TipoCanvarMandoBoton.Grip);
            }

            HVRPlayerControlsPTW.Flying = InputPTW.Flying;
            HVRPlayerControlsPTW.Fly_Down = InputPTW.Fly_Down;

            // The right grip label is picked from InputPTW.Flying as it stands on the frame
            // Fly_Down is seen.
            if (HVRPlayerControlsPTW.Fly_Down)
            {
                if (HVRPlayerControlsPTW.Flying)
                {
                    HVRCameraRigPTW.ShowCanvasMando("Flying...", Color.green, TipoManoMando.Derecha, TipoCanvarMandoBoton.Grip);
                }
                else
                {
                    HVRCameraRigPTW.ShowCanvasMando("Fly", Color.white, TipoManoMando.Derecha, TipoCanvarMandoBoton.Grip);
                }
            }

            HVRPlayerControlsPTW.Fire1_Down = InputPTW.Fire1_Down;
            HVRPlayerControlsPTW.Fire1 = InputPTW.Fire1;
            HVRPlayerControlsPTW.Fire2_Down = InputPTW.Fire2_Down;
            HVRPlayerControlsPTW.Fire2 = InputPTW.Fire2;
            HVRPlayerControlsPTW.throttleAxis = InputPTW.throttleAxis;
            HVRPlayerControlsPTW.brakeAxis = InputPTW.brakeAxis;
            HVRPlayerControlsPTW.MouseVirtualPTW.MouseWheel = InputPTW.MouseWheel;
            HVRPlayerControlsPTW.MouseVirtualPTW.MouseDelta = InputPTW.MouseDelta;
            HVRPlayerControlsPTW.MouseVirtualPTW.CamaraOffset = InputPTW.CamaraOffset;
            HVRPlayerControlsPTW.MouseVirtualPTW.CamaraOffsetReset = InputPTW.CamaraOffsetReset;
            HVRPlayerControlsPTW.JoyStick_Derecho = InputPTW.JoyStick_Derecho;
            HVRPlayerControlsPTW.JoyStick_Izquierdo = InputPTW.JoyStick_Izquierdo;
            HVRPlayerControlsPTW.GatilloDerecho = InputPTW.GatilloDerecho;
            HVRPlayerControlsPTW.GatilloIzquierdo = InputPTW.GatilloIzquierdo;
            HVRPlayerControlsPTW.GripDerecho = InputPTW.GripDerecho;
            HVRPlayerControlsPTW.GripIzquierdo = InputPTW.GripIzquierdo;
            // Runs last so the animation update receives the finished snapshot.
            MandosMandosConfiguracion.UpdateMandosAnim(HVRPlayerControlsPTW);
        }
    }
}
