/*
 * Animates a controller model. Awake stores the resting local rotations of the stick, trigger and
 * grip, and UpdateMando turns each part away from that rest pose by the current input read from
 * HVRPlayerControlsPTW. Derecho picks which hand's stick, trigger and grip values are used.
 */
using HurricaneVR.Framework.ControllerInput;
using HurricaneVR.Framework.Core.Player;
using UnityEngine;

public class Quest2ControllerAnim : MonoBehaviour
{
    public Transform JoyStick;
    public Transform Gatillo;
    public Transform Grip;

    public bool Derecho = true;
    public Vector3 JoyStickDelta = new Vector3(40, 0, 22);

    public Vector3 DeltaGripVector = new Vector3(-4, -40, -40);

    public Vector3 JoyStickLocalRotationInicial;
    public Vector3 GatilloLocalRotationInicial;
    public Vector3 GripLocalRotationInicial;
    private void Awake()
    {
        JoyStickLocalRotationInicial = JoyStick.localEulerAngles;
        GatilloLocalRotationInicial = Gatillo.localEulerAngles;
        GripLocalRotationInicial= Grip.localEulerAngles;
    }

    /// <summary>
    /// Offsets are rebuilt from rest on each call, so they never accumulate. Example: right stick
    /// (0.5, 1) with the default JoyStickDelta adds (20, 0, 22) degrees, and a full trigger adds 22
    /// degrees on x.
    /// </summary>
    public void UpdateMando(HVRPlayerControlsPTW HVRPlayerControlsPTW)
    {
        Vector3 joystickEuler=JoyStickLocalRotationInicial;
        float GatilloX =GatilloLocalRotationInicial.x;
        Vector3 GripVector;
        if (Derecho)
        {
           joystickEuler += new Vector3( HVRPlayerControlsPTW.JoyStick_Derecho.x * JoyStickDelta.x, 0 , HVRPlayerControlsPTW.JoyStick_Derecho.y * JoyStickDelta.z);
            GatilloX+= HVRPlayerControlsPTW.GatilloDerecho * 22;
            GripVector = DeltaGripVector * HVRPlayerControlsPTW.GripDerecho;
        }
        else
        {
            joystickEuler += new Vector3(HVRPlayerControlsPTW.JoyStick_Izquierdo.x * JoyStickDelta.x, 0, HVRPlayerControlsPTW.JoyStick_Izquierdo.y * JoyStickDelta.z);
            GatilloX += HVRPlayerControlsPTW.GatilloIzquierdo * 22;
            // The left grip uses the negated delta, so it turns the opposite way to the right one.
            GripVector = DeltaGripVector * HVRPlayerControlsPTW.GripIzquierdo*-1;
        }
        JoyStick.localEulerAngles = joystickEuler;
        Gatillo.localEulerAngles = new Vector3(GatilloX, GatilloLocalRotationInicial.y, GatilloLocalRotationInicial.z);
        Grip.localEulerAngles=GripLocalRotationInicial+GripVector;
    }
}
