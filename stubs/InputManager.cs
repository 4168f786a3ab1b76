// Stand-in for the input asset behind UnrealTPS (not to be had here): player one, the only one the
// scripts read, has the engine's named axes and buttons.
using UnityEngine;

public enum PlayerID { One }

public static class InputManager
{
    public static float GetAxis(string name, PlayerID player) => Input.GetAxis(name);
    public static float GetAxisRaw(string name, PlayerID player) => Input.GetAxis(name);
    public static bool GetButton(string name, PlayerID player) => Input.GetButton(name);
    public static bool GetButtonDown(string name, PlayerID player) => Input.GetButtonDown(name);
    public static bool GetButtonUp(string name, PlayerID player) => Input.GetButtonUp(name);
}
