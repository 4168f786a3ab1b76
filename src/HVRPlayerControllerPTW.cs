using System;
using UnityEngine;
using HurricaneVR.Framework.ControllerInput;
using HurricaneVR.Framework.Core.Player;

/// <summary>
/// Extends the HurricaneVR player controller so that each override branches on
/// HVRPlayerControllerType. HurricaneSoloManosyMandos keeps the base behaviour and moves this
/// object. The two Maracas types run no base Update; instead FixedUpdate calls HandleMovement and a
/// snap-only rotation, and turns and teleports act on TransformadaPlayer rather than this
/// transform. MandosComoMandoXBOX, the default value, falls to the early-return branches, so
/// Update, FixedUpdate, Init and SetPositionAndRotation do nothing for it. Init relies on the
/// CharacterController that Awake caches, so it has to be called after Awake.
/// </summary>
public class HVRPlayerControllerPTW : HVRPlayerController
{

    public bool CanFly = true;
    public bool CanFire1 = true;
    public bool CanFire2 = true;
    public bool PermitirRatonVirtual = true;

    public bool ModoRatonVirtual;

    public HVRPlayerControllerType HVRPlayerControllerType = HVRPlayerControllerType.MandosComoMandoXBOX;
    public GameObject XRRigPTW;
    public Transform TransformadaPlayer;

    HurricaneVR.Framework.Shared.HVRButtonState Boton;
    CharacterController characterController;
    public int Frame0;
    protected override void Awake()
    {
        characterController = GetComponent<CharacterController>();
        Inputs = GetComponent<HVRPlayerInputs>();


        // Neck uses NeckPivot when one is assigned and otherwise falls back to the camera.
        if (NeckPivot)
        {
            Neck = NeckPivot;
        }
        else
        {
            Neck = Camera;
        }

    }
    /// <summary>
    /// Stores the mode and the transform to drive, then switches physics to match the mode. Maracas
    /// modes turn the CharacterController off and make the rigidbody kinematic. Hurricane mode
    /// turns both back on and re-enables the joint hands and each hand's rigidbody overrides.
    /// MandosComoMandoXBOX changes neither.
    /// </summary>
    public void Init(HVRPlayerControllerType HVRPlayerControllerType, Transform TransformadaPlayer)
    {
        this.HVRPlayerControllerType = HVRPlayerControllerType;
        this.TransformadaPlayer = TransformadaPlayer;
        switch (HVRPlayerControllerType)
        {
            case HVRPlayerControllerType.HurricaneSoloManosyMandos:
                characterController.enabled = true;
                if (RigidBody != null) RigidBody.isKinematic = false;
                LeftJointHand.enabled = true;
                RightJointHand.enabled = true;
                {
                    // GetComponent expects an HVRRigidBodyOverrides on each hand; the left hand
                    // below has the same expectation.
                    var Tracker = RightHand.GetComponent<HurricaneVR.Framework.Components.HVRRigidBodyOverrides>();
                    Tracker.enabled = true;
                    Tracker.Rigidbody.isKinematic = false;
                }
                {
                    var Tracker = LeftHand.GetComponent<HurricaneVR.Framework.Components.HVRRigidBodyOverrides>();
                    Tracker.enabled = true;
                    Tracker.Rigidbody.isKinematic = false;
                }
                return;
            case HVRPlayerControllerType.Maracas2InputPTW:
                characterController.enabled = false;
                if (RigidBody != null) RigidBody.isKinematic = true;
                return;
            case HVRPlayerControllerType.Maracas2InputPTWyFinalIK:
                characterController.enabled = false;
                if (RigidBody != null) RigidBody.isKinematic = true;
                return;

        }
    }
    protected override void HandleRotation()
    {

        switch (HVRPlayerControllerType)
        {
            case HVRPlayerControllerType.HurricaneSoloManosyMandos:
                base.HandleRotation();
                break;
            case HVRPlayerControllerType.Maracas2InputPTW:
            case HVRPlayerControllerType.Maracas2InputPTWyFinalIK:
                // Maracas modes turn only in snap mode; smooth rotation is never called from here.
                if (RotationType == RotationType.Snap)
                {
                    HandleSnapRotation();
                }
                break;
        }

        // Stored after every call so the next snap check can tell whether the stick has just
        // crossed the threshold.
        _previousTurnAxis = GetTurnAxis().x;
    }

    protected override void HandleSmoothRotation()
    {
        switch (HVRPlayerControllerType)
        {
            case HVRPlayerControllerType.HurricaneSoloManosyMandos:
                base.HandleSmoothRotation();
                return;
            case HVRPlayerControllerType.Maracas2InputPTW:
            case HVRPlayerControllerType.Maracas2InputPTWyFinalIK:
                break;
            default:
                return;
        }

        var turnAxis = GetTurnAxis().x;

        // Axis values below SmoothTurnThreshold in magnitude are ignored as stick noise.
        if (Math.Abs(turnAxis) < SmoothTurnThreshold)
        {
            return;
        }

        // The turn is in degrees per second, scaled by frame time. For example, an axis of 0.5 at
        // speed 90 and a 0.02 s frame adds 0.9 degrees of yaw.
        var turnAmount = turnAxis * SmoothTurnSpeed * Time.deltaTime;
        var euler = new Vector3(TransformadaPlayer.eulerAngles.x, TransformadaPlayer.eulerAngles.y + turnAmount, TransformadaPlayer.eulerAngles.z);
        TransformadaPlayer.rotation = Quaternion.Euler(euler);
    }

    protected override void HandleSnapRotation()
    {
        switch (HVRPlayerControllerType)
        {
            case HVRPlayerControllerType.HurricaneSoloManosyMandos:
                base.HandleSnapRotation();
                return;
            case HVRPlayerControllerType.Maracas2InputPTW:
            case HVRPlayerControllerType.Maracas2InputPTWyFinalIK:
                break;
            default:
                return;
        }

        var turnAxis = GetTurnAxis().x;
        // A snap fires only on the frame the stick passes the threshold from below. With a
        // threshold of 0.75, a previous value of 0.2 and a current one of 0.9, it turns once; on
        // the next frame the previous value is 0.9, so it waits until the stick is released.
        if (Math.Abs(turnAxis) < SnapThreshold || Mathf.Abs(_previousTurnAxis) > SnapThreshold)
        {
            return;
        }

        // The sign of the axis picks the direction. Multiplying on the right rotates about the
        // player's local up axis.
        var turnAmount = Quaternion.Euler(0f, Mathf.Sign(turnAxis) * SnapAmount, 0f);
        TransformadaPlayer.rotation *= turnAmount;

    }



    /// <summary>
    /// Only Hurricane mode runs the base per-frame update; every other type skips it entirely.
    /// </summary>
    protected override void Update()
    {
        switch (HVRPlayerControllerType)
        {
            case HVRPlayerControllerType.HurricaneSoloManosyMandos:
                break;
            case HVRPlayerControllerType.Maracas2InputPTW:
            case HVRPlayerControllerType.Maracas2InputPTWyFinalIK:
                return;
            default:
                return;
        }
        base.Update();
    }

    protected override void FixedUpdate()
    {

        switch (HVRPlayerControllerType)
        {
            case HVRPlayerControllerType.HurricaneSoloManosyMandos:
                base.FixedUpdate();
                return;
            case HVRPlayerControllerType.Maracas2InputPTW:
            case HVRPlayerControllerType.Maracas2InputPTWyFinalIK:
                break;
            default:
                return;
        }


        // In the Maracas modes, movement and rotation run from the physics step instead of the
        // base FixedUpdate.
        HandleMovement();
        if (CanRotate())
        {
            HandleRotation();
        }
    }


    /// <summary>
    /// Teleport placement goes to this object in Hurricane mode and to TransformadaPlayer in the
    /// Maracas modes; other types ignore it.
    /// </summary>
    internal void SetPositionAndRotation(Vector3 position, Quaternion rotation)
    {
        switch (HVRPlayerControllerType)
        {
            case HVRPlayerControllerType.HurricaneSoloManosyMandos:
                transform.SetPositionAndRotation(position, rotation);
                return;
            case HVRPlayerControllerType.Maracas2InputPTW:
            case HVRPlayerControllerType.Maracas2InputPTWyFinalIK:
                break;
            default:
                return;
        }
        TransformadaPlayer.SetPositionAndRotation(position, rotation);
    }
    internal void AfterTeleport()
    {
    }
}

/// <summary>
/// The value every switch in the controller, teleporter and controller input branches on.
/// </summary>
public enum HVRPlayerControllerType
{
    HurricaneSoloManosyMandos,
    Maracas2InputPTW,
    Maracas2InputPTWyFinalIK,
    MandosComoMandoXBOX,
}
