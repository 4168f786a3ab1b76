/*
 * Holds serializable hand and controller flags, the controller type, the player transform and
 * references to the teleporter and two controller animators. Init copies its arguments into the
 * fields and also points the teleporter's body transform at the player, so a teleporter must be
 * passed. UpdateMandosAnim hands the current controls to whichever animators are assigned.
 */
using System;
using UnityEngine;
using static MandosVRController;

/// <summary>
/// igual que en XRHandPTW: hemos añadido lo de FinalIK y siolo permitir mano izuiqerda.
/// lo de FinalIK lo aplicamos en HVRPlayerPTW
/// </summary>
[Serializable]
public class MandosMandosConfiguracion
{
    public bool ManosOperativas = true;
    public bool MandosOpertativos = true;
    public bool ManosVisibles = true;
    public bool MandosVisibles = true;
    public bool DesplazamientoLateral;
    public HVRPlayerControllerType HVRPlayerControllerType = HVRPlayerControllerType.Maracas2InputPTWyFinalIK;
    public Transform TransformadaPlayer;
    public VRTeleporter VRTeleporter;
    public Quest2ControllerAnim Quest2ControllerAnim_Izquierdo;
    public Quest2ControllerAnim Quest2ControllerAnim_Derecho;

    /// <summary>
    /// DesplazamientoLateral and the two animator fields are not parameters, so they keep their
    /// serialized values.
    /// </summary>
    public void Init(bool ManosOperativas, bool MandosOpertativos, bool ManosVisibles, bool MandosVisibles, HVRPlayerControllerType HVRPlayerControllerType,
                     Transform TransformadaPlayer, VRTeleporter VRteleporter
        )
    {
        this.ManosOperativas = ManosOperativas;
        this.MandosOpertativos = MandosOpertativos;
        this.ManosVisibles = ManosVisibles;
        this.MandosVisibles = MandosVisibles;
        this.HVRPlayerControllerType = HVRPlayerControllerType;
        this.TransformadaPlayer = TransformadaPlayer;
        this.VRTeleporter = VRteleporter;
        // Reads the field just assigned, so a null teleporter throws here after every other field
        // has already been set.
        VRTeleporter.bodyTransforn = TransformadaPlayer;
    }

    public void UpdateMandosAnim(HVRPlayerControlsPTW hVRPlayerControlsPTW)
    {
        // Each side is optional; a missing animator is skipped and the other still updates.
        if (Quest2ControllerAnim_Izquierdo != null)
        {
            Quest2ControllerAnim_Izquierdo.UpdateMando(hVRPlayerControlsPTW);
        }
        if (Quest2ControllerAnim_Derecho != null)
        {
            Quest2ControllerAnim_Derecho.UpdateMando(hVRPlayerControlsPTW);
        }
    }
}
