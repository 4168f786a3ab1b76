using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Teleport arc of the right controller: a parabola from this transform along its forward, falling
/// under gravity. Its first BoxCollider is the landing point, unless that object is excluded with
/// VRTeleporterExclude.
/// </summary>
public class VRTeleporter : MonoBehaviour
{
    public Transform bodyTransforn;
    public GameObject positionMarker;
    public LineRenderer arcRenderer;

    public float Fuerza = 8f;
    public float DeltaVertice = 0.05f;
    public int MaxVertices = 60;

    bool displayActive;
    bool groundDetected;
    Vector3 groundPos;
    bool TeletransporteAnterior;

    void Update()
    {
        if (displayActive)
        {
            UpdatePath();
        }
    }

    public void ToggleDisplay(bool active)
    {
        displayActive = active;
        arcRenderer.enabled = active;
        if (active)
        {
            UpdatePath();
        }
        positionMarker.SetActive(active && groundDetected);
    }

    /// <summary>
    /// Without a landing point the body stays where it is.
    /// </summary>
    public void Teleport()
    {
        if (groundDetected)
        {
            bodyTransforn.position = groundPos;
        }
    }

    /// <summary>
    /// Once per frame: the arc shows while InputPTW.TeletransporteActivo holds, and the frame it
    /// ends the body teleports and the arc hides.
    /// </summary>
    public void UpdateTeleporterActivo()
    {
        if (InputPTW.TeletransporteActivo && !TeletransporteAnterior)
        {
            ToggleDisplay(true);
        }
        if (!InputPTW.TeletransporteActivo && TeletransporteAnterior)
        {
            Teleport();
            ToggleDisplay(false);
        }
        TeletransporteAnterior = InputPTW.TeletransporteActivo;
    }

    void UpdatePath()
    {
        var puntos = new List<Vector3>();
        var posicion = transform.position;
        var velocidad = transform.forward * Fuerza;
        groundDetected = false;
        puntos.Add(posicion);
        for (int Indice = 0; Indice < MaxVertices; Indice++)
        {
            var siguiente = posicion + velocidad * DeltaVertice;
            velocidad += new Vector3(0, -9.81f, 0) * DeltaVertice;
            var paso = siguiente - posicion;
            if (Physics.Raycast(posicion, paso, out RaycastHit hit, paso.magnitude))
            {
                var exclude = hit.collider.GetComponent<VRTeleporterExclude>();
                groundDetected = !(exclude && exclude.ExcluirObjeto);
                groundPos = hit.point;
                puntos.Add(hit.point);
                break;
            }
            puntos.Add(siguiente);
            posicion = siguiente;
        }
        arcRenderer.positionCount = puntos.Count;
        arcRenderer.SetPositions(puntos.ToArray());
        positionMarker.transform.position = groundPos;
        positionMarker.SetActive(displayActive && groundDetected);
    }
}
