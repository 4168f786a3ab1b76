/*
 * Declares the axis and button queries that each input back-end implements, exposed through a
 * generic singleton base. Start launches a coroutine that deactivates the cursor once, then checks
 * the escape flag every frame.
 */
using System.Collections;
using UnityEngine;

namespace UnrealTPS
{
    public abstract class InputController : Utility.Singleton<InputController>
    {
        public abstract float GetAxis(string axisName);
        public abstract float GetAxisRaw(string axisName);
        public abstract bool GetButtonDown(string buttonName);
        public abstract bool GetButton(string buttonName);
        public abstract bool GetButtonUp(string buttonName);

        protected virtual void Start()
        {
            // Started by string name, so renaming CursorProcess stops it from starting without any
            // compile error.
            StartCoroutine("CursorProcess");
        }

        /// <summary>
        /// Locks and hides the cursor when play starts; then Escape switches it, each frame.
        /// </summary>
        IEnumerator CursorProcess()
        {
            InputPTW.CursorDesactivar();
            while (true)
            {
                // Waiting first means the escape flag is read one frame after the cursor is
                // deactivated.
                yield return null;
                if (InputPTW.escapeDown)
                {
                    InputPTW.CursorSwich();
                }
            }
        }
    }
}
