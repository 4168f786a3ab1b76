/*
 * Answers every query by forwarding to InputManager with PlayerID.One, so this back-end reads only
 * the first player's bindings.
 */
namespace UnrealTPS
{
    public class StandaloneController : InputController
    {
        /// <summary>
        /// Axis and button names pass through unchanged; their meaning comes from how InputManager
        /// configures them for that player.
        /// </summary>
        public override float GetAxis(string axisName)
        {
            return InputManager.GetAxis(axisName, PlayerID.One);
        }

        public override float GetAxisRaw(string axisName)
        {
            return InputManager.GetAxisRaw(axisName, PlayerID.One);
        }

        public override bool GetButtonDown(string buttonName)
        {
            return InputManager.GetButtonDown(buttonName, PlayerID.One);
        }

        public override bool GetButton(string buttonName)
        {            
           return InputManager.GetButton(buttonName, PlayerID.One);
        }

        public override bool GetButtonUp(string buttonName)
        {
            return InputManager.GetButtonUp(buttonName, PlayerID.One);
        }
    }
}
