/*
 * Shows the teleport arc while the left mouse button is held, then teleports and hides it on
 * release.
 */
using UnityEngine;

public class SampleVRTeleporterController : MonoBehaviour
{
    public VRTeleporter teleporter;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
            teleporter.ToggleDisplay(true);
        if (Input.GetMouseButtonUp(0))
        {
            teleporter.Teleport();
            teleporter.ToggleDisplay(false);
        }
    }
}
