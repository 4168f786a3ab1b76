/*
 * Runs the game's input, camera and VR rig scripts against the engine stubs and checks what they
 * report. Each test starts from Nueva, which restores the mutable statics of four script classes,
 * empties the engine, input and controller stubs and builds a scene with or without a headset. The
 * test then sets keys, axes, buttons, sticks or tracked poses, advances frames with F and asserts
 * on static and scene state. Because that state is static and shared, parallel test runs are
 * turned off for the whole assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using HurricaneVR.Framework.ControllerInput;
using HurricaneVR.Framework.Core.Player;
using HurricaneVR.Framework.Core.Utils;
using HurricaneVR.Framework.Shared;
using SolvotoCore;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.XR;
using UnrealTPS;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RigTests
{
    /// <summary>
    /// Classes whose static fields keep state from one test to the next; Nueva puts back only
    /// these.
    /// </summary>
    static readonly Type[] Estaticas = { typeof(InputPTW), typeof(VRHurricanePTW), typeof(MandosVRController), typeof(XRRigPTW) };
    /// <summary>
    /// Filled once, when RigTests is first initialized, with each static field of those classes
    /// that is neither readonly nor const, since only those can be assigned again; a
    /// reference-typed field gets back the same object.
    /// </summary>
    static readonly Dictionary<FieldInfo, object> Inicial = Estaticas
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsInitOnly && !f.IsLiteral).ToDictionary(f => f, f => f.GetValue(null));

    /// <summary>Statics back as they were at load, the engine empty, then a new scene.</summary>
    static EscenaPTW Nueva(bool Headset = true)
    {
        // Statics go back first, so the scene built below starts from load-time values, not those
        // a previous test left.
        foreach (var (f, v) in Inicial) f.SetValue(null, v);
        EngineHost.Reset();
        Input.Reset();
        HVRController.Reset();
        // Cursor is a stub static outside Estaticas, so its two fields are reset by hand.
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        // With Headset false, Sin_casco_la_VR_no_entra expects VR entry to fail with one error
        // event.
        return EscenaPTW.Construir(Headset);
    }

    /// <summary>
    /// Stub Input stamps a key or button change with the next frame's number, so Down and Up states
    /// appear only after F has run a frame.
    /// </summary>
    static void F(int n = 1) => EngineHost.RunFrames(n);

    static void Boton(HVRHandSide mano, HVRButtons boton, float valor)
    {
        HVRController.SetButton(mano, boton, valor);
        F();
    }

    static void Stick(HVRHandSide mano, float x, float y)
    {
        HVRController.SetStick(mano, new Vector2(x, y));
        F();
    }

    /// <summary>
    /// Builds a headset scene, gives VR entry its two frames, then presses and releases left
    /// Primary, which Mandos_VR_a_la_entrada_del_juego shows turns ModoRatonVirtual off.
    /// </summary>
    static EscenaPTW EnVRSinRatonVirtual()
    {
        var e = Nueva();
        F(2);
        Boton(HVRHandSide.Left, HVRButtons.Primary, 1);
        Boton(HVRHandSide.Left, HVRButtons.Primary, 0);
        return e;
    }

    [Fact]
    public void Teclado_y_raton()
    {
        var e = Nueva(false);
        Input.SetKey(KeyCode.W, true);
        Input.SetButton("Jump", true);
        Input.SetButton("Fire", true);
        F();
        Assert.True(InputPTW.Up && InputPTW.Jump_Down && InputPTW.Jump && InputPTW.Fire1 && InputPTW.GetButtonDown("Jump"));
        // On the next frame the buttons are still held, so the Down states are gone while Jump
        // stays true.
        F();
        Assert.False(InputPTW.Jump_Down || InputPTW.GetButtonDown("Jump"));
        Assert.True(InputPTW.Jump && InputPTW.GetButton("Jump"));
        // Leaving game mode clears Fire1 and Fire2 though the Fire button is still held.
        e.Inicio.ModoJuego = false;
        F();
        Assert.False(InputPTW.Fire1 || InputPTW.Fire2);
    }

    [Fact]
    public void Mando_XBox()
    {
        Nueva(false);
        InputPTW.TipoMandoControl = InputPTW.TipoMandoControlenum.XBoxOne;
        Input.SetKey(KeyCode.JoystickButton0, true);
        Input.SetKey(KeyCode.JoystickButton5, true);
        Input.SetAxis("Xbox1_Fire1", 0.6f);
        Input.SetAxis("Xbox1_V", 0.5f);
        F();
        Assert.True(InputPTW.Jump && InputPTW.HandBreak && InputPTW.Fire1_Down && InputPTW.Fire1 && InputPTW.GiroDerecha);
        Assert.False(InputPTW.Fire2 || InputPTW.GirozIzquierda);
        // The trigger axis stays at 0.6, yet Fire1_Down holds only on the first frame while Fire1
        // stays true.
        F();
        Assert.Equal(0.5f, InputPTW.Vertical);
        Assert.False(InputPTW.Fire1_Down);
        Assert.True(InputPTW.Fire1);
    }

    static void Soltar(string boton)
    {
        Input.SetButton(boton, true);
        F();
        Input.SetButton(boton, false);
        F();
    }

    [Fact]
    public void Armas()
    {
        Nueva(false);
        Soltar("Arma2");
        Assert.Equal(InputPTW.TipoArmaPTW.Arma2, InputPTW.TipoArma);
        Assert.True(InputPTW.GetKeyDown_Arma);
        // A second select of the same weapon sets DesactivarArma and clears GetKeyDown_Arma.
        Soltar("Arma2");
        Assert.True(InputPTW.DesactivarArma);
        Assert.False(InputPTW.GetKeyDown_Arma);

        InputPTW.TipoMandoControl = InputPTW.TipoMandoControlenum.XBoxOne;
        InputPTW.TipoArma = InputPTW.TipoArmaPTW.Arma6;
        // Each new press of JoystickButton1 steps the weapon: Arma6 to Arma7, then none with
        // DesactivarArma set, then round to Arma1; the release between presses makes each press a
        // fresh Down.
        Input.SetKey(KeyCode.JoystickButton1, true);
        F();
        Assert.Equal(InputPTW.TipoArmaPTW.Arma7, InputPTW.TipoArma);
        Input.SetKey(KeyCode.JoystickButton1, false);
        F();
        Input.SetKey(KeyCode.JoystickButton1, true);
        F();
        Assert.Equal(InputPTW.TipoArmaPTW.none, InputPTW.TipoArma);
        Assert.True(InputPTW.DesactivarArma);
        Input.SetKey(KeyCode.JoystickButton1, false);
        F();
        Input.SetKey(KeyCode.JoystickButton1, true);
        F();
        Assert.Equal(InputPTW.TipoArmaPTW.Arma1, InputPTW.TipoArma);
    }

    [Fact]
    public void Colocar_camara_VR()
    {
        Nueva(false);
        Input.SetMouseButton(0, true);
        Input.SetMouseButton(1, true);
        F();
        Assert.True(InputPTW.ColocarCamaraVR);
        Input.SetMouseButton(0, false);
        Input.SetMouseButton(1, false);
        Input.SetMouseButton(2, true);
        Input.SetAxis("Mouse X", 2);
        Input.SetAxis("Mouse Y", 1);
        Input.SetKey(KeyCode.LeftShift, true);
        // Middle button with Shift passes the mouse axes through: Mouse X 2 and Mouse Y 1 give (2,
        // 1, 0).
        F();
        Assert.False(InputPTW.ColocarCamaraVR);
        Assert.Equal(new Vector3(2, 1, 0), InputPTW.DeltaCamaraVR);
        Input.SetKey(KeyCode.LeftShift, false);
        Input.SetKey(KeyCode.LeftControl, true);
        // With Control instead of Shift the axes are scaled by a tenth, (0.2, 0.1, 0); the stub
        // Vector3 equality accepts the float result within 1e-5.
        F();
        Assert.Equal(new Vector3(0.2f, 0.1f, 0), InputPTW.DeltaCamaraVR);
    }

    [Fact]
    public void Foco_y_modulos()
    {
        Nueva(false);
        var campo = new GameObject("Campo").AddComponent<InputField>();
        // With a Standard input field focused, W no longer gives Up and GetKeyDown for O fails
        // even with true as third argument.
        EventSystem.current.SetSelectedGameObject(campo.gameObject);
        Input.SetKey(KeyCode.W, true);
        Input.SetKey(KeyCode.O, true);
        F();
        Assert.False(InputPTW.Up);
        Assert.False(InputPTW.GetKeyDown(KeyCode.O, "", true));
        campo.contentType = InputField.ContentType.IntegerNumber;
        // O is released and pressed again so a new Down follows the switch to IntegerNumber; then
        // the true third argument lets the key through while the two-argument call still blocks
        // it.
        Input.SetKey(KeyCode.O, false);
        F();
        Input.SetKey(KeyCode.O, true);
        F();
        Assert.True(InputPTW.GetKeyDown(KeyCode.O, "", true));
        Assert.False(InputPTW.GetKeyDown(KeyCode.O, ""));
        EventSystem.current.SetSelectedGameObject(new GameObject("Boton"));
        F();
        Assert.True(InputPTW.Up);

        EventSystem.current.SetSelectedGameObject(null);
        F();
        // With Mapa active, GetKey answers only for calls naming Mapa.
        InputPTW.SetModuloActivo("Mapa");
        Assert.True(InputPTW.GetKey(KeyCode.W, "Mapa"));
        Assert.False(InputPTW.GetKey(KeyCode.W, "Chat"));
        var error = new StringWriter();
        // Standard error is captured to check the message for releasing a module that is not
        // active, then reset to the real stream with AutoFlush.
        Console.SetError(error);
        InputPTW.ReleaseModuloActivo("Chat");
        Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
        Assert.Contains("Chat", error.ToString());
        Assert.Equal("Mapa", InputPTW.ModuloActivo);
        InputPTW.ReleaseModuloActivo("Mapa");
        Assert.True(InputPTW.GetKey(KeyCode.W, "Chat"));
    }

    [Fact]
    public void Cursor_al_empezar_y_con_Escape()
    {
        Nueva(false);
        F();
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        var cambios = new List<bool>();
        InputPTW.CursorVisibleChange += v => cambios.Add(v);
        Input.SetKey(KeyCode.Escape, true);
        F();
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        // Exactly one change event, carrying true, is recorded across the Escape frame and this
        // direct set.
        CursorPTW.visible = true;
        Assert.Equal(new[] { true }, cambios);
    }

    [Fact]
    public void UInput_llega_a_InputManager()
    {
        Nueva(false);
        Input.SetAxis("Prueba", 0.7f);
        Input.SetButton("Prueba", true);
        F();
        // UInput reads pass through InputManager to the stub Input: axis 0.7, and a Down for the
        // button just pressed.
        Assert.IsType<StandaloneController>(Utility.Singleton<InputController>.Instance);
        Assert.Equal(0.7f, UInput.GetAxis("Prueba"));
        Assert.True(UInput.GetButtonDown("Prueba"));
    }

    [Fact]
    public void Entrar_en_VR_por_el_arranque()
    {
        var e = Nueva();
        int activada = 0;
        e.VRHurricane.VRActivada += () => activada++;
        // Entry takes two frames: after the first only EntrandoEnVR is set; after the second VR is
        // active in all three classes and VRActivada has fired once.
        F();
        Assert.True(VRHurricanePTW.EntrandoEnVR);
        F();
        Assert.True(VRHurricanePTW.VRActiva && MandosVRController.VRActiva && XRRigPTW.VRPTWActiva);
        Assert.Equal(1, activada);
        Assert.False(VRHurricanePTW.EntrandoEnVR);
        Assert.True(e.Cabeza.enabled);
        Assert.True(MandosVRController.MandosPadre.activeSelf);
        Assert.Same(e.PlayerController.transform, e.CameraRig.transform.parent);
    }

    [Fact]
    public void Sin_casco_la_VR_no_entra()
    {
        var e = Nueva(false);
        int error = 0;
        e.VRHurricane.VRActivadaError += () => error++;
        F(3);
        Assert.Equal(1, error);
        Assert.False(VRHurricanePTW.VRActiva || VRHurricanePTW.EntrandoEnVR);
        Assert.False(MandosVRController.MandosPadre.activeSelf);
    }

    [Fact]
    public void Salir_de_VR()
    {
        var e = Nueva();
        int desactivada = 0;
        e.VRHurricane.VRDesactivada += () => desactivada++;
        // Stopping XR raises no VRDesactivada by itself; after two frames and the engine's quit it
        // has fired exactly once.
        VRHurricanePTW.StopXR();
        Assert.Equal(0, desactivada);
        F(2);
        EngineHost.Quit();
        Assert.Equal(1, desactivada);
        Assert.False(VRHurricanePTW.VRActiva || MandosVRController.MandosPadre.activeSelf);
    }

    [Fact]
    public void Mandos_VR_a_la_entrada_del_juego()
    {
        var e = Nueva();
        F(2);
        // Right after entry the sticks act as a mouse: the left stick goes to MouseDelta, the
        // right stick's y to MouseWheel, and Vertical stays 0.
        Stick(HVRHandSide.Left, 0.5f, 0.2f);
        Stick(HVRHandSide.Right, 0, 0.3f);
        Assert.Equal(new Vector2(0.5f, 0.2f), InputPTW.MouseDelta);
        Assert.Equal(0.3f, InputPTW.MouseWheel.y);
        Assert.Equal(0f, InputPTW.Vertical);

        Boton(HVRHandSide.Left, HVRButtons.Primary, 1);
        Assert.False(e.MandosVR.ModoRatonVirtual);
        Stick(HVRHandSide.Left, 0, 1);
        Assert.Equal(1f, InputPTW.Vertical);
        // Right stick x of 0.25 gives Mouse_X 0 but 0.4 passes through, so small deflections fall
        // inside a dead zone.
        Stick(HVRHandSide.Right, 0.25f, 0);
        Assert.Equal(0f, InputPTW.Mouse_X);
        Stick(HVRHandSide.Right, 0.4f, 0);
        Assert.Equal(0.4f, InputPTW.Mouse_X);
        // Pushing the right stick down to -0.95 starts teleport aiming and Mouse_X drops to 0
        // despite x 0.4.
        Stick(HVRHandSide.Right, 0.4f, -0.95f);
        Assert.True(InputPTW.TeletransporteActivo);
        Assert.Equal(0f, InputPTW.Mouse_X);

        // Right Grip turns Flying on and shows Flying... on the right grip label; another frame
        // with the grip held keeps it on.
        Boton(HVRHandSide.Right, HVRButtons.Grip, 1);
        Assert.True(InputPTW.Flying);
        Assert.Equal("Flying...", e.GripDerecho.Texto);
        Assert.True(e.GripDerecho.Visible);
        F();
        Assert.True(InputPTW.Flying);
    }

    [Fact]
    public void Etiquetas_de_los_mandos()
    {
        var viejo = Nueva();
        F(3);
        // The engine is emptied without Nueva, so statics are not put back; the first scene's
        // MandosVR still reads Frame0 3 after the second scene runs two frames.
        EngineHost.Reset();
        var e = EscenaPTW.Construir();
        F(2);
        Assert.Equal(3, viejo.MandosVR.Frame0);
        HVRCameraRigPTW.ShowCanvasMando("Hola", Color.green, TipoManoMando.Izquierda, TipoCanvarMandoBoton.Grip);
        Assert.Equal("Hola", e.GripIzquierdo.Texto);
        Assert.Equal(Color.green, e.GripIzquierdo.ColorPanel);
        Assert.True(e.GripIzquierdo.Visible);
        Assert.False(e.GripDerecho.Visible);
        // Empty text hides the label but keeps its previous text.
        HVRCameraRigPTW.ShowCanvasMando("", Color.white, TipoManoMando.Izquierda, TipoCanvarMandoBoton.Grip);
        Assert.False(e.GripIzquierdo.Visible);
        Assert.Equal("Hola", e.GripIzquierdo.Texto);
    }

    [Fact]
    public void Mando_Quest2()
    {
        var e = Nueva(false);
        var c = e.VRHurricane.MandosMandosConfiguracion;
        // Scripts are driven directly with HVRPlayerControlsPTW values, with no frame run: trigger
        // 1 tilts the right Gatillo 22 degrees about x.
        c.Quest2ControllerAnim_Derecho.UpdateMando(new HVRPlayerControlsPTW { GatilloDerecho = 1, GripDerecho = 1 });
        c.Quest2ControllerAnim_Izquierdo.UpdateMando(new HVRPlayerControlsPTW { GripIzquierdo = 1 });
        Assert.Equal(22f, c.Quest2ControllerAnim_Derecho.Gatillo.localEulerAngles.x, 3);
        var d = c.Quest2ControllerAnim_Derecho.Grip.localEulerAngles;
        var i = c.Quest2ControllerAnim_Izquierdo.Grip.localEulerAngles;
        Assert.Equal(new Vector3(4, 40, 40), i);
        // Left grip at 1 reads (4, 40, 40); the right must read (356, 320, 320), its mirror -4,
        // -40, -40 brought into 0..360 by eulerAngles, giving 360 on each axis.
        Assert.Equal(new Vector3(360, 360, 360), d + i);
    }

    [Fact]
    public void Controlador_del_jugador()
    {
        var e = Nueva(false);
        F();
        var p = e.PlayerController;
        var cc = p.GetComponent<CharacterController>();
        // Hurricane type: CharacterController on, bodies not kinematic, and SetPositionAndRotation
        // moves the controller itself.
        p.Init(HVRPlayerControllerType.HurricaneSoloManosyMandos, e.Player);
        Assert.True(cc.enabled);
        Assert.False(p.RigidBody.isKinematic || p.LeftHand.GetComponent<Rigidbody>().isKinematic);
        p.SetPositionAndRotation(new Vector3(1, 0, 0), Quaternion.identity);
        Assert.Equal(new Vector3(1, 0, 0), p.transform.position);

        // Maracas2InputPTW type: CharacterController off, body kinematic, and
        // SetPositionAndRotation moves e.Player, leaving the controller at (1, 0, 0).
        p.Init(HVRPlayerControllerType.Maracas2InputPTW, e.Player);
        Assert.False(cc.enabled);
        Assert.True(p.RigidBody.isKinematic);
        p.SetPositionAndRotation(new Vector3(2, 0, 0), Quaternion.identity);
        Assert.Equal(new Vector3(2, 0, 0), e.Player.position);
        Assert.Equal(new Vector3(1, 0, 0), p.transform.position);

        p.RotationType = RotationType.Snap;
        p.Inputs.TurnAxis = new Vector2(0.9f, 0);
        // A held 0.9 turn axis snaps the player once by SnapAmount; three more frames with the
        // axis held add no further turn.
        F();
        Assert.Equal(p.SnapAmount, e.Player.eulerAngles.y, 3);
        F(3);
        Assert.Equal(p.SnapAmount, e.Player.eulerAngles.y, 3);
    }

    [Fact]
    public void Rig_XR()
    {
        var e = Nueva(false);
        F();
        XRRigPTW.SetPositionRotationPlayer(new Vector3(1, 0, 2), new Vector3(0, 90, 0));
        Assert.Equal(new Vector3(1, 0, 2), e.Player.position);
        Assert.Equal(90f, e.Player.eulerAngles.y, 3);
        var c = e.VRHurricane.MandosMandosConfiguracion;
        c.HVRPlayerControllerType = HVRPlayerControllerType.MandosComoMandoXBOX;
        e.XRRig.Init(c);
        Assert.False(e.XRRig.gameObject.activeSelf);
    }

    [Fact]
    public void Mano_no_operativa_no_se_ve()
    {
        var e = Nueva(false);
        var mano = e.XRRig.Manos[0];
        // With false as first Init argument, MostrarManos(true) shows the controller but keeps the
        // hand hidden.
        mano.Init(false, true, true, true);
        mano.MostrarManos(true);
        Assert.False(mano.ManoVisible);
        Assert.True(mano.MandoVisible);
    }

    [Fact]
    public void Teletransporte_de_HurricaneVR()
    {
        var e = Nueva();
        F(2);
        XRRigPTW.HVRPlayerControllerType = HVRPlayerControllerType.Maracas2InputPTW;
        var vistos = new List<(Vector3, Vector3)>();
        // The handler records destination and the player's position at call time; (1, 0, 2) with
        // the player still at zero shows the event runs before the move.
        XRRigPTW.AfterTeleportEvent += d => vistos.Add((d, e.Player.position));
        e.HVRTeleporter.TeleportTo(new Vector3(1, 0, 2));
        Assert.Equal((new Vector3(1, 0, 2), Vector3.zero), vistos[0]);
        Assert.Equal(new Vector3(1, 0, 2), e.Player.position);
        Assert.False(e.XRRig.Manos[0].ManoVisible);
        // Hand 0 hides at once; hand 1 is still hidden after 20 frames and shown again by 30.
        F(20);
        Assert.False(e.XRRig.Manos[1].ManoVisible);
        F(10);
        Assert.True(e.XRRig.Manos[1].ManoVisible);

        var dash = new List<Vector3>();
        // DashTo raises BeforeDashTeleport once with a zero vector and leaves state None.
        e.HVRTeleporter.BeforeDashTeleport.AddListener(dash.Add);
        e.HVRTeleporter.DashTo(new Vector3(5, 0, 5));
        Assert.Equal(new[] { Vector3.zero }, dash);
        Assert.Equal(TeleportState.None, e.HVRTeleporter.TeleportState);

        XRRigPTW.HVRPlayerControllerType = HVRPlayerControllerType.HurricaneSoloManosyMandos;
        XRRigPTW.BeforeTeleportEvent += (ref bool Cancel) => Cancel = true;
        e.HVRTeleporter.TeleportTo(new Vector3(3, 0, 3));
        Assert.True(e.XRRig.Manos[0].ManoVisible);
    }

    [Fact]
    public void Teletransporte_por_el_arco()
    {
        var e = EnVRSinRatonVirtual();
        // Pushing the right stick down and letting go teleports along the arc: ground height 0,
        // between 3 and 6 forward.
        Stick(HVRHandSide.Right, 0, -1);
        Stick(HVRHandSide.Right, 0, 0);
        Assert.Equal(0f, e.Player.position.y, 3);
        Assert.InRange(e.Player.position.z, 3f, 6f);

        var antes = e.Player.position;
        // With the right hand turned 90 degrees about y, the same gesture leaves the player where
        // it was.
        InputTracking.SetLocalPose(XRNode.RightHand, new Vector3(0.2f, 1.2f, 0), Quaternion.Euler(0, 90, 0));
        F();
        Stick(HVRHandSide.Right, 0, -1);
        Stick(HVRHandSide.Right, 0, 0);
        Assert.Equal(antes, e.Player.position);

        InputTracking.SetLocalPose(XRNode.RightHand, new Vector3(0.2f, 1.2f, 0), Quaternion.identity);
        e.Player.position = Vector3.zero;
        new GameObject("Sample").AddComponent<SampleVRTeleporterController>().teleporter = e.VRTeleporter;
        F();
        Input.SetMouseButton(0, true);
        F();
        Input.SetMouseButton(0, false);
        F();
        Assert.InRange(e.Player.position.z, 3f, 6f);
    }

    [Fact]
    public void Mando_sin_seguimiento_se_oculta()
    {
        var e = Nueva();
        // No left-hand pose is set, so the stub reports zero and identity; the controller is shown
        // after four frames, hidden after the fifth, and a set pose shows it again.
        F(4);
        Assert.True(e.MandoIzquierdo.Mando.activeSelf);
        F();
        Assert.False(e.MandoIzquierdo.Mando.activeSelf);
        InputTracking.SetLocalPose(XRNode.LeftHand, new Vector3(0, 1, 0), Quaternion.identity);
        F();
        Assert.True(e.MandoIzquierdo.Mando.activeSelf);
    }

    [Fact]
    public void Rig_de_camara()
    {
        var e = Nueva();
        F(2);
        e.CameraRig.transform.localEulerAngles = new Vector3(10, 30, 5);
        // One frame reduces the rig's local rotation to its yaw: (10, 30, 5) becomes (0, 30, 0).
        F();
        Assert.Equal(new Vector3(0, 30, 0), e.CameraRig.transform.localEulerAngles);
        e.CameraRig.ExitVRPhysicsHands();
        Assert.Null(e.CameraRig.transform.parent);
    }

    [Fact]
    public void Interpolacion_de_los_cuerpos()
    {
        var e = Nueva(false);
        var inactivo = new GameObject("Inactivo");
        inactivo.SetActive(false);
        var rb = inactivo.AddComponent<Rigidbody>();
        // Adding HVRSetAllRBInterpolate, with no frame run, makes the player's body interpolate;
        // the body on the inactive object stays None.
        new GameObject("Interpolar").AddComponent<HVRSetAllRBInterpolate>();
        Assert.Equal(RigidbodyInterpolation.Interpolate, e.PlayerController.RigidBody.interpolation);
        Assert.Equal(RigidbodyInterpolation.None, rb.interpolation);
    }

    [Fact]
    public void Configuracion_de_los_mandos()
    {
        var e = Nueva(false);
        var c = new MandosMandosConfiguracion();
        c.Init(true, true, true, true, HVRPlayerControllerType.Maracas2InputPTW, e.Player, e.VRTeleporter);
        Assert.Same(e.Player, e.VRTeleporter.bodyTransforn);
        c.Quest2ControllerAnim_Derecho = e.VRHurricane.MandosMandosConfiguracion.Quest2ControllerAnim_Derecho;
        // Trigger 0.5 gives 11 degrees, half the 22 of a full trigger in Mando_Quest2.
        c.UpdateMandosAnim(new HVRPlayerControlsPTW { GatilloDerecho = 0.5f });
        Assert.Equal(11f, c.Quest2ControllerAnim_Derecho.Gatillo.localEulerAngles.x, 3);
    }

    [Fact]
    public void Reglas_de_SolvotoCore()
    {
        Assert.True(0.3f.Between(-0.3f, 0.3f) && (-0.3f).Between(-0.3f, 0.3f));
        Assert.False(0.30001f.Between(-0.3f, 0.3f));
        Assert.Equal(1.23f, 1.23456f.Round(2));
        Assert.True(new Vector3(1, 2, 3).EsExatamenteIgual(new Vector3(1, 2, 3)));
        // EsExatamenteIgual tells 3 from 3.000001, with or without true, where the stub == would
        // call them equal, their distance 1e-6 being under 1e-5.
        Assert.False(new Vector3(1, 2, 3).EsExatamenteIgual(new Vector3(1, 2, 3.000001f)));
        Assert.False(new Vector3(1, 2, 3).EsExatamenteIgual(new Vector3(1, 2, 3.000001f), true));
    }

    [Fact]
    public void Fly_Down_cambia_solo_al_subir()
    {
        Nueva(false);
        // Fly_Down toggles Flying only on a change to true: two trues give one toggle, false
        // leaves it, the next true turns it off.
        InputPTW.Fly_Down = true;
        InputPTW.Fly_Down = true;
        Assert.True(InputPTW.Flying);
        InputPTW.Fly_Down = false;
        Assert.True(InputPTW.Flying);
        InputPTW.Fly_Down = true;
        Assert.False(InputPTW.Flying);
    }

    [Fact]
    public void CancelOneFrame_solo_en_su_frame()
    {
        Nueva(false);
        F();
        // A true set in this frame holds against a later false until a frame has run.
        InputPTW.CancelOneFrame = true;
        InputPTW.CancelOneFrame = false;
        Assert.True(InputPTW.CancelOneFrame);
        F();
        Assert.False(InputPTW.CancelOneFrame);
    }
}
