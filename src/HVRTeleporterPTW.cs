using UnityEngine;
using HurricaneVR.Framework.Core.Player;


/// <summary>
/// Hurricane mode keeps the base teleport behaviour. In Maracas2InputPTW, the before-teleport hook
/// skips the base and raises AfterTeleport, then calls XRRigPTW.AfterTeleport. In
/// Maracas2InputPTWyFinalIK and the other types, that hook does nothing.
/// </summary>
public class HVRTeleporterPTW : HVRTeleporter
{
    protected override void OnBeforeTeleport()
    {
        switch (XRRigPTW.HVRPlayerControllerType)
        {
            case HVRPlayerControllerType.HurricaneSoloManosyMandos:
                base.OnBeforeTeleport();
                return;
            case HVRPlayerControllerType.Maracas2InputPTW:
                break;
            case HVRPlayerControllerType.Maracas2InputPTWyFinalIK:
                return;
            default:
                return;
        }
        AfterTeleport.Invoke();
        XRRigPTW.AfterTeleport();

    }

    protected override void OnBeforeDashTeleport()
    {
        switch (XRRigPTW.HVRPlayerControllerType)
        {
            case HVRPlayerControllerType.HurricaneSoloManosyMandos:
                base.OnBeforeDashTeleport();
                return;
            case HVRPlayerControllerType.Maracas2InputPTW:
            case HVRPlayerControllerType.Maracas2InputPTWyFinalIK:
                break;
            default:
                return;
        }
        // Both Maracas modes skip the dash. They reset the state to None and report the dash with
        // a zero vector.
        TeleportState = TeleportState.None;
        BeforeDashTeleport?.Invoke(Vector3.zero);
    }


}
