using UnityEngine;

/// <summary>
/// Shows or hides a hand mesh and a controller object, each gated by its Operativa flag. A
/// non-operative part stays hidden even when it is set visible.
/// </summary>
public class XRManosPTW : MonoBehaviour
{
    public bool ManoOperativa = true, MandoOperativo = true;
    public SkinnedMeshRenderer Mano;
    public GameObject Mando;
    public bool ManoVisible
    {
        get => Mano.enabled;
        set => Mano.enabled = value && ManoOperativa;
    }
    public bool MandoVisible
    {
        get => Mando.activeInHierarchy;
        set => Mando.SetActive(value && MandoOperativo);
    }

    internal void MostrarManos(bool value)
    {
        ManoVisible = value;
        MandoVisible = value;
    }

    /// <summary>
    /// Each Operativa flag is assigned before its matching visibility, so the gate uses the new
    /// value.
    /// </summary>
    public void Init(bool ManoOperativa, bool MandoOperativo, bool ManoVisible, bool MandoVisible)
    {
        this.ManoOperativa = ManoOperativa;
        this.ManoVisible = ManoVisible;
        this.MandoOperativo = MandoOperativo;
        this.MandoVisible = MandoVisible;
    }
}
