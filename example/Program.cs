// The engine's part: builds the rig as a scene holds it, runs frames and feeds the devices that
// standard input names, one line each, printing what the scripts computed after each "frames N".
using System;
using System.Globalization;
using System.Reflection;
using HurricaneVR.Framework.Components;
using HurricaneVR.Framework.ControllerInput;
using HurricaneVR.Framework.Core.Player;
using HurricaneVR.Framework.Shared;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.XR;
using UnityEngine.XR.Management;
using UnrealTPS;

/// <summary>
/// References to the rig pieces Construir wires up, kept so that Leer can drive them and Estado can
/// report on them.
/// </summary>
public class EscenaPTW
{
    /// <summary>
    /// Root of the body that VRTeleporter moves on a teleport, separate from the PlayerController
    /// object that HVRTeleporter moves; Estado prints both poses.
    /// </summary>
    public Transform Player;
    public VRHurricanePTW VRHurricane;
    public MandosVRController MandosVR;
    public XRRigPTW XRRig;
    public HVRPlayerControllerPTW PlayerController;
    public HVRTeleporterPTW HVRTeleporter;
    public HVRCameraRigPTW CameraRig;
    /// <summary>
    /// The head driver sits under the camera rig; the two controller drivers sit under MandosPadre.
    /// </summary>
    public TrackedPoseDriverPTW Cabeza, MandoIzquierdo, MandoDerecho;
    public CanvasBotonMandoVRController GripIzquierdo, GripDerecho;
    public VRTeleporter VRTeleporter;
    /// <summary>
    /// Box standing on the floor and marked with VRTeleporterExclude, so an arc that hits it gives
    /// no landing point and the body stays put.
    /// </summary>
    public BoxCollider Caja;
    public InicioPTW Inicio;

    /// <summary>
    /// Roots start inactive so that no Awake runs while Construir is still filling in fields; they
    /// all wake at the end.
    /// </summary>
    static GameObject Raiz(string nombre)
    {
        var go = new GameObject(nombre);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Children stay active themselves, so they wake together with their root once it is activated.
    /// </summary>
    static GameObject Hijo(string nombre, Component padre)
    {
        var go = new GameObject(nombre);
        go.transform.SetParent(padre.transform);
        return go;
    }

    static T Nuevo<T>(string nombre, Component padre) where T : Component, new() => Hijo(nombre, padre).AddComponent<T>();

    /// <summary>
    /// The rig the scripts expect, made inactive, set as the inspector would, then activated. Without
    /// a headset the XR loader list stays empty.
    /// </summary>
    public static EscenaPTW Construir(bool Headset = true)
    {
        var e = new EscenaPTW();
        // A fresh settings object on each call, so no loader from an earlier build carries over.
        XRGeneralSettings.Instance = new XRGeneralSettings();
        if (Headset) XRGeneralSettings.Instance.Manager.loaders.Add(new XRLoader());
        // Starting tracked poses: head 1.6 up, hands 0.2 to either side, 1.2 up and 0.3 ahead; a
        // pose line in the input replaces them later.
        InputTracking.SetLocalPose(XRNode.Head, new Vector3(0, 1.6f, 0), Quaternion.identity);
        InputTracking.SetLocalPose(XRNode.LeftHand, new Vector3(-0.2f, 1.2f, 0.3f), Quaternion.identity);
        InputTracking.SetLocalPose(XRNode.RightHand, new Vector3(0.2f, 1.2f, 0.3f), Quaternion.identity);

        // Order matters: the indices below pick the floor (4), the box (5) and Inicio (6).
        var raices = new[] { Raiz("EventSystem"), Raiz("Input"), Raiz("Player"), Raiz("VRHurricane"), Raiz("Suelo"), Raiz("Caja"), Raiz("Inicio") };
        // EngineHost calls behaviours in the order they were added, so adding InicioPTW first
        // makes its Update, which refreshes InputPTW, run before the scripts that read it in the
        // same frame.
        e.Inicio = raices[6].AddComponent<InicioPTW>();
        raices[0].AddComponent<EventSystem>();
        raices[1].AddComponent<StandaloneController>();
        e.Player = raices[2].transform;

        e.VRHurricane = raices[3].AddComponent<VRHurricanePTW>();
        e.MandosVR = raices[3].AddComponent<MandosVRController>();
        e.XRRig = Nuevo<XRRigPTW>("XRRig", e.VRHurricane);

        // One object carries the character controller, the inputs, the player controller and the
        // HVRTeleporter, because HVRTeleporter moves the HVRPlayerController it finds with
        // GetComponent on its own object, and HVRPlayerController's Awake looks up HVRPlayerInputs
        // the same way.
        var pc = Hijo("PlayerController", e.XRRig);
        pc.AddComponent<CharacterController>();
        var inputs = pc.AddComponent<HVRPlayerInputsPTW>();
        e.PlayerController = pc.AddComponent<HVRPlayerControllerPTW>();
        e.HVRTeleporter = pc.AddComponent<HVRTeleporterPTW>();
        var p = e.PlayerController;
        p.RigidBody = pc.AddComponent<Rigidbody>();
        p.XRRigPTW = e.XRRig.gameObject;
        p.LeftJointHand = Nuevo<HVRJointHand>("JointIzquierda", p);
        p.RightJointHand = Nuevo<HVRJointHand>("JointDerecha", p);
        p.LeftJointHand.Target = Hijo("TargetIzquierdo", p).transform;
        p.RightJointHand.Target = Hijo("TargetDerecho", p).transform;
        p.LeftHand = Nuevo<Rigidbody>("ManoIzquierda", p).gameObject;
        p.RightHand = Nuevo<Rigidbody>("ManoDerecha", p).gameObject;
        // HVRRigidBodyOverrides reads the Rigidbody on its own object, so it goes on the hand
        // objects that carry one.
        p.LeftHand.AddComponent<HVRRigidBodyOverrides>();
        p.RightHand.AddComponent<HVRRigidBodyOverrides>();

        var manos = new XRManosPTW[2];
        for (int i = 0; i < 2; i++)
        {
            // Index 0 is the left hand and 1 the right.
            manos[i] = Nuevo<XRManosPTW>(i == 0 ? "ManosIzquierda" : "ManosDerecha", e.XRRig);
            manos[i].Mano = manos[i].gameObject.AddComponent<SkinnedMeshRenderer>();
            manos[i].Mando = Hijo("Mando", manos[i]);
        }

        e.CameraRig = Nuevo<HVRCameraRigPTW>("CameraRig", e.XRRig);
        e.CameraRig.XRRigPTW = e.XRRig;
        var cabeza = Hijo("Cabeza", e.CameraRig);
        cabeza.AddComponent<Camera>();
        e.Cabeza = cabeza.AddComponent<TrackedPoseDriverPTW>();
        e.Cabeza.poseSource = XRNode.Head;
        // Starts disabled, so EngineHost gives it no Start or Update until something enables it;
        // InicioPTW passes it to VRHurricanePTW.Init at Start.
        e.Cabeza.enabled = false;
        e.Cabeza.Mando = Hijo("Mando", e.Cabeza);
        p.Camera = cabeza.transform;

        var x = e.XRRig;
        x.MainCameraPadre = e.CameraRig;
        x.HVRTeleporter = e.HVRTeleporter;
        x.PlayerController = p;
        x.PhysicsLeftHand = p.LeftJointHand;
        x.PhysicsRightHand = p.RightJointHand;
        x.Manos = manos;

        var padre = Nuevo<MadosPadreControllerPTW>("MandosPadre", e.VRHurricane);
        // Builds one controller: a pose driver under MandosPadre, the animated model with
        // joystick, trigger and grip transforms, and a grip label whose canvas starts inactive;
        // the driver and the label come back through the out parameters.
        Quest2ControllerAnim Mando(bool Derecho, out TrackedPoseDriverPTW driver, out CanvasBotonMandoVRController grip)
        {
            driver = Nuevo<TrackedPoseDriverPTW>(Derecho ? "MandoDerecho" : "MandoIzquierdo", padre);
            driver.poseSource = Derecho ? XRNode.RightHand : XRNode.LeftHand;
            driver.Mando = Hijo("Mando", driver);
            var anim = driver.Mando.AddComponent<Quest2ControllerAnim>();
            anim.Derecho = Derecho;
            anim.JoyStick = Hijo("JoyStick", anim).transform;
            anim.Gatillo = Hijo("Gatillo", anim).transform;
            anim.Grip = Hijo("Grip", anim).transform;
            grip = Nuevo<CanvasBotonMandoVRController>("EtiquetaGrip", driver);
            grip.Mano = Derecho ? TipoManoMando.Derecha : TipoManoMando.Izquierda;
            grip.TipoBoton = TipoCanvarMandoBoton.Grip;
            grip.Canvas = Nuevo<Canvas>("Canvas", grip);
            grip.Canvas.gameObject.SetActive(false);
            grip.Panel = grip.Canvas.gameObject.AddComponent<Image>();
            // Text is a non-public instance field, so it is set by reflection; if no field of that
            // name exists, GetField gives null and this call throws.
            typeof(CanvasBotonMandoVRController).GetField("Text", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(grip, grip.Canvas.gameObject.AddComponent<TextMeshProUGUI>());
            return anim;
        }
        // Left is built before right, so its components come earlier in EngineHost's call order.
        var animIzquierdo = Mando(false, out e.MandoIzquierdo, out e.GripIzquierdo);
        var animDerecho = Mando(true, out e.MandoDerecho, out e.GripDerecho);
        // The arc starts at the right controller and runs along its forward; bodyTransforn is the
        // Player root, not the PlayerController.
        e.VRTeleporter = e.MandoDerecho.gameObject.AddComponent<VRTeleporter>();
        e.VRTeleporter.arcRenderer = e.MandoDerecho.gameObject.AddComponent<LineRenderer>();
        e.VRTeleporter.positionMarker = Hijo("Marcador", e.VRTeleporter);
        e.VRTeleporter.bodyTransforn = e.Player;

        e.VRHurricane.MandosVR = e.MandosVR;
        e.VRHurricane.MandosMandosConfiguracion = new MandosMandosConfiguracion
        {
            TransformadaPlayer = e.Player,
            VRTeleporter = e.VRTeleporter,
            Quest2ControllerAnim_Izquierdo = animIzquierdo,
            Quest2ControllerAnim_Derecho = animDerecho,
        };
        e.MandosVR.HVRPlayerInputs = inputs;
        e.MandosVR.HVRPlayerControlsPTW = new HVRPlayerControlsPTW { MouseVirtualPTW = new MouseVirtualPTW() };

        // Centre 0.5 below the origin and 1 high, so the top face sits at y 0, spanning -20 to 20
        // in x and z.
        var suelo = raices[4].AddComponent<BoxCollider>();
        suelo.center = new Vector3(0, -0.5f, 0);
        suelo.size = new Vector3(40, 1, 40);
        // At (3,1,0) with size (1,2,2) the box covers x 2.5 to 3.5, y 0 to 2 and z -1 to 1,
        // standing on the floor.
        e.Caja = raices[5].AddComponent<BoxCollider>();
        e.Caja.transform.position = new Vector3(3, 1, 0);
        e.Caja.size = new Vector3(1, 2, 2);
        raices[5].AddComponent<VRTeleporterExclude>().ExcluirObjeto = true;

        e.Inicio.VRHurricanePTW = e.VRHurricane;
        e.Inicio.TrackedPoseDriver = e.Cabeza;
        e.Inicio.MainCameraPadre = e.CameraRig;

        // Activating in this order runs Awake on each root's components and active children; Start
        // waits for the first frame.
        foreach (var r in raices) r.SetActive(true);
        return e;
    }

    /// <summary>
    /// Invariant culture, at most three decimals, no trailing zeros: 0.5 gives "0.5", 1.23456 gives
    /// "1.235", and 2 gives "2".
    /// </summary>
    static string F(float v) => v.ToString("0.###", CultureInfo.InvariantCulture);
    static string Pose(Transform t) => t.position + " " + t.eulerAngles;
    static string Etiqueta(CanvasBotonMandoVRController c) => "\"" + c.Texto + "\" " + (c.Visible ? "shown" : "hidden");

    /// <summary>
    /// One line of state: frame count, the values InputPTW computed, the VR flag, both poses, the
    /// grip labels and the hands.
    /// </summary>
    public string Estado()
    {
        // Hands count as shown only when both XRManosPTW report visible.
        var manos = XRRig.Manos[0].ManoVisible && XRRig.Manos[1].ManoVisible;
        return $"frame {Time.frameCount}: Horizontal {F(InputPTW.Horizontal)} Vertical {F(InputPTW.Vertical)} Mouse_X {F(InputPTW.Mouse_X)}" +
            $" Jump {InputPTW.Jump} Sprint {InputPTW.Sprint} Flying {InputPTW.Flying} Fire1 {InputPTW.Fire1} Fire2 {InputPTW.Fire2}" +
            $" TipoArma {InputPTW.TipoArma} CamaraOffset {InputPTW.CamaraOffset} | VR {VRHurricanePTW.VRActiva}" +
            $" | player {Pose(PlayerController.transform)} body {Pose(Player)}" +
            $" | grip L {Etiqueta(GripIzquierdo)} grip R {Etiqueta(GripDerecho)} | hands {(manos ? "shown" : "hidden")}";
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same under any locale; bad text throws
    /// FormatException, which Leer catches.
    /// </summary>
    static float N(string s) => float.Parse(s, CultureInfo.InvariantCulture);
    /// <summary>
    /// Three numbers from word i on; callers check the word count first, so i+2 is in range.
    /// </summary>
    static Vector3 V(string[] w, int i) => new(N(w[i]), N(w[i + 1]), N(w[i + 2]));
    /// <summary>
    /// Only "down" and "up" are accepted; any other word throws FormatException and the line is
    /// rejected.
    /// </summary>
    static bool Pulsado(string s) => s == "down" ? true : s == "up" ? false : throw new FormatException(s);

    /// <summary>One device line; false when it is not understood.</summary>
    public bool Leer(string linea)
    {
        // Repeated spaces are dropped; Main skips blank lines, so there is at least one word here.
        var w = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w[0])
            {
                // For example, key Space down: a KeyCode name, then down or up.
                case "key" when w.Length == 3: Input.SetKey(Enum.Parse<KeyCode>(w[1]), Pulsado(w[2])); return true;
                // The axis name is every word between the first and the last, so it may contain
                // spaces: axis Mouse X 0.5 sets "Mouse X" to 0.5.
                case "axis" when w.Length >= 3: Input.SetAxis(string.Join(' ', w[1..^1]), N(w[^1])); return true;
                case "button" when w.Length == 3: Input.SetButton(w[1], Pulsado(w[2])); return true;
                case "mouse" when w.Length == 3: Input.SetMouseButton(int.Parse(w[1]), Pulsado(w[2])); return true;
                // Only the vertical scroll is set; the horizontal part stays 0.
                case "wheel" when w.Length == 2: Input.mouseScrollDelta = new Vector2(0, N(w[1])); return true;
                // For example, vr Left Trigger 1; the value counts as pressed from 0.5 up.
                case "vr" when w.Length == 4: HVRController.SetButton(Enum.Parse<HVRHandSide>(w[1]), Enum.Parse<HVRButtons>(w[2]), N(w[3])); return true;
                case "stick" when w.Length == 4: HVRController.SetStick(Enum.Parse<HVRHandSide>(w[1]), new Vector2(N(w[2]), N(w[3]))); return true;
                // Five words set a position with no rotation; eight add Euler angles: pose Head 0
                // 1.7 0 0 90 0 turns the head 90 degrees about y.
                case "pose" when w.Length == 5 || w.Length == 8:
                    InputTracking.SetLocalPose(Enum.Parse<XRNode>(w[1]), V(w, 2), w.Length == 8 ? Quaternion.Euler(V(w, 5)) : Quaternion.identity);
                    return true;
                // Teleports and dashes move the player at once, with no frame run.
                case "teleport" when w.Length == 4: HVRTeleporter.TeleportTo(V(w, 1)); return true;
                case "dash" when w.Length == 4: HVRTeleporter.DashTo(V(w, 1)); return true;
                // For example, frames 10 runs ten frames and then prints one state line.
                case "frames" when w.Length == 2:
                    EngineHost.RunFrames(int.Parse(w[1]));
                    Console.WriteLine(Estado());
                    return true;
            }
        }
        catch (Exception ex) when (ex is FormatException || ex is ArgumentException || ex is OverflowException) { }
        // Also reached for an unknown first word or a wrong word count, since no case matches.
        return false;
    }

    public static void Main()
    {
        // Built with a headset, so the XR loader list has one entry.
        var escena = Construir();
        string linea;
        while ((linea = Console.ReadLine()) != null)
        {
            // Blank lines and lines starting with # are skipped.
            if (linea.Trim() == "" || linea.TrimStart().StartsWith("#")) continue;
            if (!escena.Leer(linea)) Console.Error.WriteLine("unreadable line, skipped: " + linea);
        }
        // Quitting sends OnApplicationQuit to the active behaviours, where InicioPTW stops XR, and
        // runs no further frame; the last state is printed after it.
        EngineHost.Quit();
        Console.WriteLine(escena.Estado());
    }
}
