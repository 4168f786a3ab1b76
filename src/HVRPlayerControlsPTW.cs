/*
 * Serializable snapshot of one frame's controller input, filled from InputPTW by
 * MandosVRController. Fields ending in _Down or _Up are true only on the frame a button changes.
 * The internal grip fields are not serialized by Unity.
 */
using UnityEngine;

[System.Serializable]

public class HVRPlayerControlsPTW
{


    public float Horizontal;
    public float Vertical;
    public bool Jump_Down;
    public bool Jump;
    public bool Jump_Up;
    public float throttleAxis;
    public float brakeAxis;
    public MouseVirtualPTW MouseVirtualPTW;
    public bool Sprint_down;
    public bool Sprint;
    public bool Sprint_up;
    public bool Fly_Down;
    public bool Flying;
    public bool Fire1_Down;
    public bool Fire1;
    public bool Fire2_Down;
    public bool Fire2;
    public Vector2 JoyStick_Izquierdo;
    public Vector2 JoyStick_Derecho;
    public float GatilloIzquierdo;
    public float GatilloDerecho;
    internal float GripDerecho;
    internal float GripIzquierdo;
}
