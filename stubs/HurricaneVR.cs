// Stand-in for the HurricaneVR asset (commercial, not to be had here): a small replacement of the
// members the scripts call. HVRController.SetButton and SetStick are the host's side of the
// controllers; HVRTeleporter.TeleportTo and DashTo ask for a teleport or a dash to a point.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace HurricaneVR.Framework.Shared
{
    public enum HVRHandSide { Left, Right }
    public enum HVRButtons { Primary, Secondary, Trigger, Grip }

    public struct HVRButtonState
    {
        public bool Active, JustActivated, JustDeactivated;
        public float Value;
    }
}

namespace HurricaneVR.Framework.Components
{
    public class HVRRigidBodyOverrides : MonoBehaviour
    {
        public Rigidbody Rigidbody => GetComponent<Rigidbody>();
    }
}

namespace HurricaneVR.Framework.ControllerInput
{
    using HurricaneVR.Framework.Shared;

    public static class HVRController
    {
        static readonly Dictionary<(HVRHandSide, HVRButtons), (float valor, int frame)> botones = new();
        static readonly Dictionary<HVRHandSide, Vector2> sticks = new();

        /// <summary>Host side: releases every button and centres the sticks.</summary>
        public static void Reset()
        {
            botones.Clear();
            sticks.Clear();
        }

        /// <summary>Host side: a button's value, active from 0.5 up.</summary>
        public static void SetButton(HVRHandSide side, HVRButtons button, float value)
        {
            var frame = botones.GetValueOrDefault((side, button)).frame;
            if (GetButtonState(side, button).Active != value >= 0.5f) frame = Time.frameCount + 1;
            botones[(side, button)] = (value, frame);
        }

        public static void SetStick(HVRHandSide side, Vector2 axis) => sticks[side] = axis;
        public static Vector2 GetStick(HVRHandSide side) => sticks.GetValueOrDefault(side);

        public static HVRButtonState GetButtonState(HVRHandSide side, HVRButtons button)
        {
            var (valor, frame) = botones.GetValueOrDefault((side, button));
            bool activo = valor >= 0.5f, cambio = frame == Time.frameCount;
            return new HVRButtonState { Active = activo, JustActivated = activo && cambio, JustDeactivated = !activo && cambio, Value = valor };
        }
    }

    public class HVRPlayerInputs : MonoBehaviour
    {
        public Vector2 MovementAxis, TurnAxis;
        public bool IsLeftTriggerHoldActive, IsRightForceGrabActivated;

        public virtual void Update()
        {
            MovementAxis = HVRController.GetStick(HVRHandSide.Left);
            TurnAxis = HVRController.GetStick(HVRHandSide.Right);
            IsLeftTriggerHoldActive = HVRController.GetButtonState(HVRHandSide.Left, HVRButtons.Trigger).Active;
            IsRightForceGrabActivated = HVRController.GetButtonState(HVRHandSide.Right, HVRButtons.Grip).JustActivated;
        }

        public Vector2 GetTurnAxis() => TurnAxis;
    }
}

namespace HurricaneVR.Framework.Core.Player
{
    using HurricaneVR.Framework.ControllerInput;

    public enum RotationType { Smooth, Snap }
    public enum TeleportState { None, Teleporting, Dashing }

    public class HVRCameraRig : MonoBehaviour
    {
        protected virtual void Start() { }
        protected virtual void Update() { }
    }

    public class HVRJointHand : MonoBehaviour
    {
        public Transform Target;
        public void SaveTargetState() { }
    }

    /// <summary>Moves through its CharacterController and turns its own transform.</summary>
    public class HVRPlayerController : MonoBehaviour
    {
        public HVRPlayerInputs Inputs;
        public Transform NeckPivot, Neck, Camera;
        public Rigidbody RigidBody;
        public HVRJointHand LeftJointHand, RightJointHand;
        public GameObject LeftHand, RightHand;
        public RotationType RotationType = RotationType.Snap;
        public float SmoothTurnSpeed = 90f, SmoothTurnThreshold = .1f, SnapAmount = 15f, SnapThreshold = .75f;
        protected float _previousTurnAxis;

        protected virtual void Awake() => Inputs = GetComponent<HVRPlayerInputs>();

        protected virtual void Update()
        {
            if (CanRotate()) HandleRotation();
        }

        protected virtual void FixedUpdate() => HandleMovement();

        protected void HandleMovement()
        {
            var eje = Inputs.MovementAxis;
            GetComponent<CharacterController>()?.Move(transform.rotation * new Vector3(eje.x, 0, eje.y) * (1.5f * Time.fixedDeltaTime));
        }

        protected bool CanRotate() => Inputs != null;
        protected Vector2 GetTurnAxis() => Inputs.GetTurnAxis();

        protected virtual void HandleRotation()
        {
            if (RotationType == RotationType.Smooth) HandleSmoothRotation();
            else HandleSnapRotation();
            _previousTurnAxis = GetTurnAxis().x;
        }

        protected virtual void HandleSmoothRotation()
        {
            var eje = GetTurnAxis().x;
            if (Mathf.Abs(eje) >= SmoothTurnThreshold)
                transform.rotation *= Quaternion.Euler(0, eje * SmoothTurnSpeed * Time.deltaTime, 0);
        }

        protected virtual void HandleSnapRotation()
        {
            var eje = GetTurnAxis().x;
            if (Mathf.Abs(eje) >= SnapThreshold && Mathf.Abs(_previousTurnAxis) < SnapThreshold)
                transform.rotation *= Quaternion.Euler(0, Mathf.Sign(eje) * SnapAmount, 0);
        }
    }

    /// <summary>Sits beside the player controller, which it moves to the destination.</summary>
    public class HVRTeleporter : MonoBehaviour
    {
        public UnityEvent<Vector3> BeforeTeleport = new(), BeforeDashTeleport = new();
        public UnityEvent AfterTeleport = new();
        public TeleportState TeleportState;
        public Vector3 TeleportDestination;

        /// <summary>Host side: a teleport to a point, as the player asks for one.</summary>
        public void TeleportTo(Vector3 point)
        {
            TeleportDestination = point;
            TeleportState = TeleportState.Teleporting;
            OnBeforeTeleport();
        }

        /// <summary>Host side: a dash to a point.</summary>
        public void DashTo(Vector3 point)
        {
            TeleportDestination = point;
            TeleportState = TeleportState.Dashing;
            OnBeforeDashTeleport();
        }

        protected virtual void OnBeforeTeleport()
        {
            BeforeTeleport.Invoke(TeleportDestination);
            Mover();
        }

        protected virtual void OnBeforeDashTeleport()
        {
            BeforeDashTeleport.Invoke(TeleportDestination);
            Mover();
        }

        void Mover()
        {
            GetComponent<HVRPlayerController>().transform.position = TeleportDestination;
            TeleportState = TeleportState.None;
            AfterTeleport.Invoke();
        }
    }
}
