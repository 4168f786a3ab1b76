/*
 * Extends the HurricaneVR camera rig with a static lookup of controller button labels, a way to
 * unparent itself, and a hand-off to XRRigPTW for physics hands. While VRHurricanePTW.VRActiva is
 * set, each Update flattens the rig's local rotation to yaw only, before the base update runs.
 */
using System.Collections.Generic;
using UnityEngine;
using HurricaneVR.Framework.Core.Player;


public class HVRCameraRigPTW : HVRCameraRig
{

    public Transform Transformada;
    public XRRigPTW XRRigPTW;

    public void EnterPhysicsHands()
    {
        XRRigPTW.EnterPhysicsHands(this);
    }
    /// <summary>
    /// Only the first registered label whose button type and hand both match is updated; if none is
    /// registered, the call does nothing. An empty text hides the label instead of showing it.
    /// </summary>
    public static void ShowCanvasMando(string Texto, Color ColorPanel, TipoManoMando Mano, TipoCanvarMandoBoton Boton)
    {
        var Canvas = CanvasBotones.Find(q => q.TipoBoton == Boton && q.Mano == Mano);
        if (Canvas != null)
        {
            Canvas.SetTexto(Texto, ColorPanel);
        }
    }
    /// <summary>
    /// Static, so it outlives scenes; labels add themselves here on Awake and leave on destroy.
    /// </summary>
    public static List<CanvasBotonMandoVRController> CanvasBotones = new();
    void Awake()
    {
        // Caches the transform for the per-frame rotation clamp in Update.
        Transformada = transform;
    }

    public void ExitVRPhysicsHands()
    {
        gameObject.transform.SetParent(null);
    }

    protected override void Start()
    {
        base.Start();
    }
    protected override void Update()
    {
        if (VRHurricanePTW.VRActiva)
        {
            // Zeroes pitch and roll and keeps only the yaw. For example, local angles (10, 45, 5)
            // become (0, 45, 0).
            Transformada.localEulerAngles = new(0, Transformada.localEulerAngles.y, 0);
        }
        base.Update();
    }
}
