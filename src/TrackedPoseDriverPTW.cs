using UnityEngine;
using UnityEngine.SpatialTracking;
using SolvotoCore;

/// <summary>
/// After each tracking update, compares the local position with the previous one. Two or more
/// identical updates in a row mark the device inactive and hide Mando. For example, VecesIgual
/// reaches 2 on the second unchanged update, so Activo becomes false; any movement resets it to 0
/// and shows Mando again.
/// </summary>
public class TrackedPoseDriverPTW : TrackedPoseDriver
{
    public Vector3 LocalPosition0;
    public VRTeleporter Teleporter;

    Transform Transformada;
    public bool Activo;
    public GameObject Mando;
    int VecesIgual = 0;
    protected override void Awake()
    {
        base.Awake();
        Transformada = transform;
        // The search includes inactive children.
        Teleporter = GetComponentInChildren<VRTeleporter>(true);
    }

    protected override void PerformUpdate()
    {
        base.PerformUpdate();
        if (LocalPosition0.EsExatamenteIgual(Transformada.localPosition))
        {
            VecesIgual++;
        }
        else
        {
            VecesIgual = 0;
        }
        Activo = VecesIgual < 2;
        Mando.SetActive(Activo);
        LocalPosition0 = Transformada.localPosition;
    }
}
