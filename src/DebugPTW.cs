/*
 * Passes messages straight to Unity's Debug log, as normal or as error.
 */
using UnityEngine;

public static class DebugPTW
{
    public static void Log(string mensaje)
    {
        Debug.Log(mensaje);
    }

    public static void LogError(string mensaje)
    {
        Debug.LogError(mensaje);
    }
}
