// Stand-in for Unity's Input, KeyCode and Cursor. The host sets keys, named axes and buttons, mouse
// buttons, the wheel and touches; Down and Up, and the wheel, hold only in the frame after the change.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Members are numbered 0, 1, 2 in order here, while Unity fixes values such as Backspace 8 and
    /// A 97, so casts to int differ.
    /// </summary>
    public enum KeyCode
    {
        Backspace, Tab, Return, Escape, Space, A, D, E, L, O, Q, S, W,
        KeypadEnter, UpArrow, DownArrow, RightArrow, LeftArrow,
        RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState = CursorLockMode.None;
        public static bool visible = true;
    }

    public static class Input
    {
        static readonly Dictionary<string, (bool pulsado, int frame)> botones = new();
        static readonly Dictionary<string, float> ejes = new();
        static (Vector2 delta, int frame) rueda;

        public static Vector2 mouseScrollDelta
        {
            get => rueda.frame == Time.frameCount ? rueda.delta : Vector2.zero;
            set => rueda = (value, Time.frameCount + 1);
        }
        public static int touchCount { get; set; }

        /// <summary>Host side: releases everything.</summary>
        public static void Reset()
        {
            botones.Clear();
            ejes.Clear();
            mouseScrollDelta = Vector2.zero;
            touchCount = 0;
        }

        static void Poner(string id, bool pulsado)
        {
            if (Pulsado(id) != pulsado) botones[id] = (pulsado, Time.frameCount + 1);
        }
        static bool Pulsado(string id) => botones.TryGetValue(id, out var b) && b.pulsado;
        static bool Cambio(string id, bool pulsado) => botones.TryGetValue(id, out var b) && b.pulsado == pulsado && b.frame == Time.frameCount;
        static KeyCode Tecla(string nombre) => (KeyCode)Enum.Parse(typeof(KeyCode), nombre, true);

        public static void SetKey(KeyCode key, bool pressed) => Poner("k" + key, pressed);
        public static void SetButton(string buttonName, bool pressed) => Poner("b" + buttonName, pressed);
        public static void SetMouseButton(int button, bool pressed) => Poner("m" + button, pressed);
        public static void SetAxis(string axisName, float value) => ejes[axisName] = value;

        public static bool GetKey(KeyCode key) => Pulsado("k" + key);
        public static bool GetKeyDown(KeyCode key) => Cambio("k" + key, true);
        public static bool GetKeyUp(KeyCode key) => Cambio("k" + key, false);
        public static bool GetKey(string name) => GetKey(Tecla(name));
        public static bool GetKeyDown(string name) => GetKeyDown(Tecla(name));
        public static bool GetButton(string buttonName) => Pulsado("b" + buttonName);
        public static bool GetButtonDown(string buttonName) => Cambio("b" + buttonName, true);
        public static bool GetButtonUp(string buttonName) => Cambio("b" + buttonName, false);
        public static bool GetMouseButton(int button) => Pulsado("m" + button);
        public static bool GetMouseButtonDown(int button) => Cambio("m" + button, true);
        public static bool GetMouseButtonUp(int button) => Cambio("m" + button, false);
        /// <summary>
        /// An axis never set reads 0 and a button never set reads false here, where Unity throws an
        /// ArgumentException for names not set up in its Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) => ejes.TryGetValue(axisName, out var v) ? v : 0f;
    }
}
