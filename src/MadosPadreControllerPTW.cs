using UnityEngine;

/// <summary>
/// Has no behaviour of its own.
/// </summary>
public class MadosPadreControllerPTW : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
