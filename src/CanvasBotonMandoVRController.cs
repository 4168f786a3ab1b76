using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button label shown on a controller, picked by hand and button type; each instance registers
/// itself in the shared list on Awake and leaves it on destroy.
/// </summary>
public class CanvasBotonMandoVRController : MonoBehaviour
{
    public TipoCanvarMandoBoton TipoBoton;
    public TipoManoMando Mano;
    [SerializeField]
    TextMeshProUGUI Text;
    public Canvas Canvas;
    public Image Panel;

    public Color ColorPanel
    {
        get => Panel.color;
        set => Panel.color = value;
    }
    public bool Visible
    {
        get => Canvas.gameObject.activeInHierarchy;
        set => Canvas.gameObject.SetActive(value);

    }

    void Awake()
    {
        HVRCameraRigPTW.CanvasBotones.Add(this);
    }

    void OnDestroy()
    {
        HVRCameraRigPTW.CanvasBotones.Remove(this);
    }

    internal void SetTexto(string texto, Color colorPanel)
    {
        // An empty string hides the label instead of showing a blank panel; colour and text are
        // left as they were.
        if (texto != "")
        {
            Text.text = texto;
            Panel.color = colorPanel;
            Visible = true;
        }
        else Visible = false;

    }

    public string Texto
    {
        get => Text.text;
        set => Text.text = value;
    }

}
