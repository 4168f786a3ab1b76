using UnityEngine;

/// <summary>
/// The controllers' parent; it registers itself as MandosVRController.MandosPadre on Awake.
/// </summary>
public class MadosPadreControllerPTW : MonoBehaviour
{
    void Awake()
    {
        MandosVRController.MandosPadre = gameObject;
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
