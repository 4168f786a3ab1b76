/*
 * Component carrying a single per-object flag, ExcluirObjeto, with no behavior.
 */
using UnityEngine;

public class VRTeleporterExclude : MonoBehaviour
{
    public bool ExcluirObjeto;
}
