/*
 * Gives static access to axis and button queries by delegating each call to the InputController
 * singleton.
 */
namespace UnrealTPS
{
    public class UInput
    {
        /// <summary>
        /// Read once during static initialization and kept; later calls never look the singleton up
        /// again.
        /// </summary>
        static InputController inputController = Utility.Singleton<InputController>.Instance;

        public static float GetAxis(string axisName)
        {
            return inputController.GetAxis(axisName);
        }

        public static float GetAxisRaw(string axisName)
        {
            return inputController.GetAxisRaw(axisName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return inputController.GetButtonDown(buttonName);
        }

        public static bool GetButton(string buttonName)
        {
            return inputController.GetButton(buttonName);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return inputController.GetButtonUp(buttonName);
        }
    }
}
