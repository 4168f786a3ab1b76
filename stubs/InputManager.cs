// Stand-in for the input asset behind UnrealTPS (not to be had here): player one reads the engine's
// named axes and buttons; no other player has a device.
using UnityEngine;

public enum PlayerID { One, Two, Three, Four }

public static class InputManager
{
    public static float GetAxis(string name, PlayerID player) => player == PlayerID.One ? Input.GetAxis(name) : 0f;
    public static float GetAxisRaw(string name, PlayerID player) => GetAxis(name, player);
    public static bool GetButton(string name, PlayerID player) => player == PlayerID.One && Input.GetButton(name);
    public static bool GetButtonDown(string name, PlayerID player) => player == PlayerID.One && Input.GetButtonDown(name);
    public static bool GetButtonUp(string name, PlayerID player) => player == PlayerID.One && Input.GetButtonUp(name);
}
