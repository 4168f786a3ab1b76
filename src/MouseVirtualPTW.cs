using UnityEngine;

/// <summary>
/// Mouse values that the VR controllers give in virtual-mouse mode.
/// </summary>
[System.Serializable]
public class MouseVirtualPTW
{
    public Vector2 MouseWheel;
    public Vector2 MouseDelta;
    public Vector3 CamaraOffset;
    public bool CamaraOffsetReset;
}
