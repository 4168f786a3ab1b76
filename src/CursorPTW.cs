using UnityEngine;

/// <summary>
/// The engine's cursor, telling its visibility changes to the associated handler.
/// </summary>
public static class CursorPTW
{
    static event InputPTW.BoolDelegate VisibleChange;

    public static CursorLockMode lockState
    {
        get => Cursor.lockState;
        set => Cursor.lockState = value;
    }

    /// <summary>
    /// The handlers hear it only when the value really changes.
    /// </summary>
    public static bool visible
    {
        get => Cursor.visible;
        set
        {
            if (Cursor.visible != value)
            {
                Cursor.visible = value;
                VisibleChange?.Invoke(value);
            }
        }
    }

    /// <summary>
    /// InputPTW.Update calls this every frame, so a handler is registered once however often it
    /// comes.
    /// </summary>
    public static void AsociarEvento(InputPTW.BoolDelegate handler)
    {
        VisibleChange -= handler;
        VisibleChange += handler;
    }
}

public enum MouseButtonPTW
{
    Izquierdo = 0,
    Derecho = 1,
    Centro = 2,
}
