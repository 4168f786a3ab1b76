/*
 * Its Update is empty, so HurricaneVR inputs are polled only when UpdatePTW is called explicitly.
 */
using HurricaneVR.Framework.ControllerInput;

public class HVRPlayerInputsPTW : HVRPlayerInputs
{
    public override void Update()
    {
    }
    public void UpdatePTW()
    {
        base.Update();
    }
}
