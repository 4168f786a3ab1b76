/*
 * Collects keyboard, mouse, Xbox One pad and, when VR is active, HurricaneVR input into static
 * fields that the rest of the game reads instead of querying Unity's Input directly. Update is the
 * entry point. It refreshes the VR inputs and works out whether a UI input field has focus. It
 * then reads mouse, keys and buttons, and only in game mode adds the pad buttons, fire and
 * throttle axes, weapon slot and VR camera placement, before raising AfterValuesUpdate. Most query
 * wrappers return false or zero while an input field has focus, and the GetKey and GetKeyDown
 * overloads that take a module name also honour ModuloActivo, which lets one named module claim
 * the keys. Many fields are one-frame pulses (the _Down, _Up and edge flags) rebuilt on each
 * Update, so they only describe the frame of the last call.
 */
using HurricaneVR.Framework.ControllerInput;
using HurricaneVR.Framework.Core.Player;
using SolvotoCore;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using UnrealTPS;
public static class InputPTW
{
    #region variables

    #region Horizontal and Vertical
    /// <summary>
    /// Set in UpdateModoJuego from Fire (throttle) and Fire2 (brake), so outside game mode they
    /// keep their last value.
    /// </summary>
    public static float throttleAxis = 0;
    public static float brakeAxis = 0;
    /// <summary>
    /// Follows Jump, and in XBoxOne mode also the pad's A button.
    /// </summary>
    public static bool HandBreak = false;


    #endregion

    /// <summary>
    /// Current weapon slot, starting at none; only SelecciondeArmas changes it.
    /// </summary>
    public static TipoArmaPTW TipoArma = TipoArmaPTW.none;
    public static TipoMandoControlenum TipoMandoControl = TipoMandoControlenum.Mouse;
    /// <summary>
    /// True only on the frame a slot button or B selects a slot; false when the press deselects the
    /// slot already chosen.
    /// </summary>
    public static bool GetKeyDown_Arma = false;
    /// <summary>
    /// Rebuilt on every GetMouseDelta call: z always carries the wheel, while x and y are only set
    /// on the frame the middle button goes down with arrows held.
    /// </summary>
    public static Vector3 CamaraOffset = Vector3.zero;
    /// <summary>
    /// One-frame flag asking for the camera offset to be reset; set by a bare middle click, a
    /// JoystickButton9 press in XBoxOne mode, or JoystickButton8 in UpdateColocarCamaraVR.
    /// </summary>
    public static bool CamaraOffsetReset = false;

    #region keyboard

    #region FlechasDireccionales
    public static bool Arrow_Up = false;
    public static bool Arrow_Down = false;
    public static bool Arrow_Left = false;
    public static bool Arrow_Right = false;
    #endregion

    #region LetrasDireccionales
    public static bool Up = false;
    public static bool Down = false;
    public static bool Left = false;
    public static bool Right = false;
    #endregion

    public static bool SpaceBar = false;
    /// <summary>
    /// True only on the Update in which O goes down.
    /// </summary>
    public static bool OclusionCulling_Down=false;

    /// <summary>
    /// Recomputed on each game-mode Update by UpdateColocarCamaraVR.
    /// </summary>
    public static bool ColocarCamaraVR=false;
    /// <summary>
    /// One-shot request: UpdateColocarCamaraVR turns it into ColocarCamaraVR for one frame and
    /// clears it, so it is only consumed in game mode.
    /// </summary>
    public static bool ObligarColocarCamaraVR=false;
    public static Vector3 _DeltaCamaraVR = Vector3.zero;
    /// <summary>
    /// Reset to zero at the start of every UpdateColocarCamaraVR and then rebuilt; the setter adds
    /// a debug log when z is non-zero.
    /// </summary>
    public static Vector3 DeltaCamaraVR
    {
        get { return _DeltaCamaraVR; }
        set
        {
            _DeltaCamaraVR = value;

            if (_DeltaCamaraVR.z != 0)
            {
                DebugPTW.Log("deltaVR z");
            }
        }
    }
    /// <summary>
    /// Toggled through Fly_Down rather than set directly, so it persists between frames.
    /// </summary>
    public static bool Flying=false;
    private static bool fly_down;
    /// <summary>
    /// Update writes the Fly button-down result here each frame. Flying flips only when the value
    /// changes to true: a press frame toggles it, the following false write changes fly_down but
    /// leaves Flying, and a repeated true does nothing.
    /// </summary>
    public static bool Fly_Down
    {
        get { return fly_down; }
        set
        {
            if (fly_down != value)
            {
                Flying = value ? !Flying : Flying;
            }
            fly_down = value;
        }
    }
    #endregion

    #region XBoxOne
    /// <summary>
    /// Face and menu buttons are refreshed only by UpdateBotonesMando, that is in game mode with
    /// XBoxOne selected; otherwise they keep their last values.
    /// </summary>
    public static bool A = false;
        public static bool A_Down = false;
        public static bool A_Up = false;
        public static bool X = false;
        public static bool X_Down = false;
        public static bool X_Up = false;
        public static bool B = false;
        public static bool B_Down = false;
        public static bool B_Up = false;
        public static bool Y = false;
        public static bool Y_Down = false;
        public static bool Y_Up = false;

        public static bool Opciones = false;
        public static bool Opciones_Down = false;
        public static bool Opciones_Up = false;
        public static bool Menu = false;
        public static bool Menu_Down = false;
        public static bool Menu_Up = false;
    #endregion

    #region Mando
        /// <summary>
        /// Shoulder buttons, set only in game mode with XBoxOne; they also feed GirozIzquierda and
        /// GiroDerecha.
        /// </summary>
        public static bool LB = false;
        public static bool LB_Up = false;
        public static bool LB_Down = false;

        public static bool RB = false;
        public static bool RB_Up = false;
        public static bool RB_Down = false;

    //seta Izquierda
        public static bool GiroDerecha_LeftSeta = false;
        public static bool GirozIzquierda_LeftSeta = false;

    //seta Derecha
        public static bool GiroDerecha_RigthSeta = false;
        public static bool GirozIzquierda_RigthSeta = false;

    #region LB/RB
    /// <summary>
    /// Q and E, plus LB and RB in XBoxOne mode.
    /// </summary>
    public static bool GirozIzquierda = false;
    public static bool GiroDerecha = false;
    #endregion
    #endregion

    #region CancelFromOtherComponent
    /// <summary>
    /// Frame recorded by the CancelOneFrame setter. The getter compares it with Time.frameCount, so
    /// the cancel holds only during the frame it was set in, and writing false does nothing.
    /// </summary>
    static int CancelFrame;
    public static bool CancelOneFrame
    {
        get { 
            return CancelFrame == Time.frameCount; }
        set { 
            if (value)
            {
                CancelFrame = Time.frameCount;
            } }
    }
    #endregion
    /// <summary>
    /// Scales the Xbox right stick before it is added to the mouse delta: a full deflection of 1
    /// adds 0.25.
    /// </summary>
    public static float SensibilidadMouseJoystick_MouseDelta = 0.25f;
    #region Inputs&Eventos&OtrasCosas_Varios

    /// <summary>
    /// The EventSystem's selected object, refreshed at the start of Update.
    /// </summary>
    public static GameObject currentSelectedGameObject;
    /// <summary>
    /// True while that object carries a legacy InputField or a TMP_InputField; most wrappers below
    /// then report no input, so typing does not drive the game.
    /// </summary>
    public static bool EsInputFieldCurrentSelectedObject = false;
    /// <summary>
    /// True when the focused field takes integer or decimal numbers; GetKeyDown can let keys
    /// through for such fields.
    /// </summary>
    public static bool EsInputFieldNumerico = false;
    /// <summary>
    /// Right or middle mouse button held or pressed this frame.
    /// </summary>
    public static bool PulsadosBotonesAuxiliaresRaton=false;
    public static bool Control = false;
    public static bool ControlDown = false;
    public static bool ControlUp = false;
    public static bool Alt = false;
    public static bool AltDown = false;
    public static bool AltUp = false;
    public static bool Shift = false;
    public static bool ShiftDown = false;
    public static bool ShiftUp = false;
    public static bool EnterDown = false;
    public static bool Enter = false;
    public static bool EnterUp = false;
    public static bool Fire1 = false;
    public static bool Fire1_Down = false;
    public static bool Fire2 = false;
    public static bool Fire2_Down = false;
    /// <summary>
    /// Whether each trigger-driven axis was above 0.5 on the previous game-mode frame; this makes
    /// Fire1_Down and Fire2_Down true only on the crossing frame.
    /// </summary>
    static bool Fire1Gatillo, Fire2Gatillo;
    public static bool Luces_Down = false;
    public static Vector2 MouseWheel = Vector2.zero;
    public static Vector2 MouseDelta = Vector2.zero;
    public static bool escapeDown = false;
    public static int touchCount;
    public static float Vertical;
    public static float Horizontal;
    public static float Mouse_X;
    public static float Mouse_Y;
    public static bool Jump;
    public static bool Jump_Down;
    public static bool Jump_Up;
    public static bool Sprint;
    public static bool Sprint_down;
    public static bool Sprint_up;
    public static bool Crawling;
    public static Vector3 RotaconVR_Euler;
    public static Quaternion RotaconVR_Quarternion;

    #region eventosStaticos
    /// <summary>
    /// solo ejecutar en el Update de InputPTW
    /// </summary>
    public static event BoolDelegateModoJuego AfterValuesUpdate;

    #endregion

    public static bool DesactivarArma = false;

    #region Control_remoto_VR_Activo
    internal static bool TeletransporteActivo = false;
    internal static float GatilloIzquierdo = 0;
    internal static float GatilloDerecho = 0;
    public static float GripDerecho = 0;
    public static float GripIzquierdo = 0;
    #endregion
    #endregion

    #region Hurricane Helper
    public static Vector2 JoyStick_Derecho { get; internal set; }
    public static Vector2 JoyStick_Izquierdo { get; internal set; }
    #endregion
    #endregion


    /// <summary>
    /// Clears the active module, so module-checked calls from any module pass again.
    /// </summary>
    public static void SetModuloActivo()
    {
        SetModuloActivo("");
    }
    #region GetKey&GetKeyDown

    #region GetKey
    /// <summary>
    /// Passes an empty module, which always passes the module check, so only the input-field check
    /// applies.
    /// </summary>
    static bool GetKey(string name)
    {
        return GetKey(name, "");
    }
    /// <summary>
    /// A call passes when the caller names no module, when no module is active, or when it names
    /// the active one, and it then returns false while an input field has focus. Example: with
    /// ModuloActivo set to module A, a call for A reads the key and a call for B returns false.
    /// </summary>
    public static bool GetKey(string name, string Modulo)
    {
        if (Modulo == "" || ModuloActivo == "" || Modulo == ModuloActivo)
        {
            if (EsInputFieldCurrentSelectedObject)
                return false;
            return Input.GetKey(name);
        }
        return false;
    }
    #endregion

    #endregion

    #region getMouseDelta
    /// <summary>
    /// Reads UInput directly, so the input-field check does not apply. In XBoxOne mode the right
    /// stick is scaled and added, with Y subtracted. Example: Mouse X 0.5 and Xbox1_MX 1 give 0.5 +
    /// 1 × 0.25 = 0.75. It then rebuilds the camera offset, which relies on MouseWheel having been
    /// set first.
    /// </summary>
    public static void GetMouseDelta()
    {
        {
            Mouse_X = UInput.GetAxis("Mouse X");
            Mouse_Y = UInput.GetAxis("Mouse Y");
            if (TipoMandoControl == TipoMandoControlenum.XBoxOne)
            {
                Mouse_X += UInput.GetAxis("Xbox1_MX") * SensibilidadMouseJoystick_MouseDelta;
                Mouse_Y -= UInput.GetAxis("Xbox1_MY") * SensibilidadMouseJoystick_MouseDelta;
            }
            MouseDelta = new Vector2(Mouse_X, Mouse_Y);

            UpdateCamaraOffset();
        }
    }
    /// <summary>
    /// Arrows only count on the frame the middle button goes down, each giving ±0.1. When both
    /// arrows of a pair are held, the later test (Right, Down) wins, and the value held in z lands
    /// in the vector's y.
    /// </summary>
    private static void UpdateCamaraOffset()
    {
        CamaraOffset = new Vector3(0, 0, MouseWheel.y);
        CamaraOffsetReset = false;
        if (GetMouseButton(MouseButtonPTW.Centro))
        {
            float x = 0;
            float z = 0;
            if (GetMouseButtonDown(MouseButtonPTW.Centro))
            {
                if (InputPTW.GetKey(KeyCode.LeftArrow))
                    x = -0.1f;

                if (InputPTW.GetKey(KeyCode.RightArrow))
                    x = 0.1f;

                if (InputPTW.GetKey(KeyCode.UpArrow))
                    z = 0.1f;

                if (InputPTW.GetKey(KeyCode.DownArrow))
                    z = -0.1f;

                CamaraOffset = new Vector3(x, z, MouseWheel.y);
            }
        }
        // A middle click with no arrows held (x and y both 0) asks for a reset instead of a move.
        if (CamaraOffset.x == 0 && CamaraOffset.y == 0)
            if (GetMouseButtonDown(MouseButtonPTW.Centro))
                CamaraOffsetReset = true;

        // The D-pad axes add 0.1 per unit to x and z on every frame, not just on a press.
        if (TipoMandoControl == TipoMandoControlenum.XBoxOne)
        {
            CamaraOffset += new Vector3(UInput.GetAxis("Xbox1_CrucetaX") * 0.1f, 0, UInput.GetAxis("Xbox1_CrucetaY") * 0.1f);
            CamaraOffsetReset = CamaraOffsetReset || Input.GetKeyDown(KeyCode.JoystickButton9);
        }
    }
    #endregion

    #region getHorizontalVertical
    /// <summary>
    /// In Mouse mode the keyboard axes are halved and replace last frame's value. In XBoxOne mode
    /// the stick values replace it.
    /// </summary>
    public static void GetHorizontalVertical()
    {
        if (TipoMandoControl == TipoMandoControlenum.Mouse)
        {
            // Input.GetAxis lies in -1..1, so after halving, Mouse mode never passes the ±0.8
            // thresholds used in Update; only the keys themselves set the arrow and WASD flags.
            Vertical = Input.GetAxis("Vertical") * 0.5f;
            Horizontal = Input.GetAxis("Horizontal") * 0.5f;
        }

        if (TipoMandoControl == TipoMandoControlenum.XBoxOne)
        {
            Vertical = UInput.GetAxis("Xbox1_V");
            Horizontal = UInput.GetAxis("Xbox1_H");
        }

        Horizontal = Horizontal.Round(5);
        Vertical = Vertical.Round(5);
    }
    #endregion

    #region Update
    /// <summary>
    /// The _Down and _Up pulses assume one call per frame. Outside game mode only the shared
    /// keyboard, mouse and button state is refreshed.
    /// </summary>
    public static void Update(bool ModoJuego)
    {
        // VR inputs are refreshed before anything else reads them.
        if (VRHurricanePTW.VRActiva)
        {
            VRHurricanePTW.HVRPlayerInputsPTW.UpdatePTW();
        }
        #region EsInputFieldCurrentSelectedObject
        CursorPTW.AsociarEvento(CursorStateChange);

        // Focus detection runs before any key is read because the wrappers check
        // EsInputFieldCurrentSelectedObject; a selected object without an input field clears that
        // flag but leaves EsInputFieldNumerico at its last value.
        currentSelectedGameObject = EventSystem.current.currentSelectedGameObject;
        if (currentSelectedGameObject != null)
        {
            var t = currentSelectedGameObject.GetComponent<InputField>();
            if (t != null)
            {
                EsInputFieldCurrentSelectedObject = true;
                EsInputFieldNumerico = t.contentType == InputField.ContentType.DecimalNumber ||
                      t.contentType == InputField.ContentType.IntegerNumber;
            }
            else
            {
                var f = currentSelectedGameObject.GetComponent<TMP_InputField>();
                if (f)
                {
                    EsInputFieldCurrentSelectedObject = true;
                    EsInputFieldNumerico = f.contentType == TMP_InputField.ContentType.DecimalNumber ||
                      f.contentType == TMP_InputField.ContentType.IntegerNumber;
                }
                else EsInputFieldCurrentSelectedObject = false;
            }
        }
        else
        {
            EsInputFieldCurrentSelectedObject = false;
        }

    
        #endregion

        touchCount = Input.touchCount;
        // MouseWheel must be set before GetMouseDelta, which copies its y into CamaraOffset.
        MouseWheel = Input.mouseScrollDelta;
        GetMouseDelta();
        OclusionCulling_Down = false;

        if (GetKeyDown(KeyCode.O))
        {
            OclusionCulling_Down = true;
        }
   

        PulsadosBotonesAuxiliaresRaton = GetMouseButton(MouseButtonPTW.Derecho) || GetMouseButtonDown(MouseButtonPTW.Derecho) || GetMouseButton(MouseButtonPTW.Centro) || GetMouseButtonDown(MouseButtonPTW.Centro);

        Luces_Down = GetKeyDown(KeyCode.L);

        SpaceBar = GetKey(KeyCode.Space);

        // Vertical and Horizontal still hold the previous call's values here, because
        // GetHorizontalVertical runs further down.
        Arrow_Up = GetKey(KeyCode.UpArrow) || Vertical > 0.8f;
        Arrow_Down = GetKey(KeyCode.DownArrow) || Vertical < -0.8f;
        Arrow_Left = GetKey(KeyCode.LeftArrow) || Horizontal < -0.8f;
        Arrow_Right = GetKey(KeyCode.RightArrow) || Horizontal > 0.8f;

        // The WASD flags include the arrow flags, so Up is true for W, the up arrow or a strong
        // stick push.
        Up = Arrow_Up || GetKey(KeyCode.W) || Vertical > 0.8f;
        Down = Arrow_Down || GetKey(KeyCode.S) || Vertical < -0.8f;
        Left = Arrow_Left || GetKey(KeyCode.A) || Horizontal < -0.8f;
        Right = Arrow_Right || GetKey(KeyCode.D) || Horizontal > 0.8f;

        ControlDown = GetKeyDown(KeyCode.LeftControl) || GetKeyDown(KeyCode.RightControl);
        // Hold flags include the press frame, so Control is already true on the frame ControlDown
        // is.
        Control = ControlDown || GetKey(KeyCode.LeftControl) || GetKey(KeyCode.RightControl);
        ControlUp = GetKeyUp(KeyCode.LeftControl) || GetKeyUp(KeyCode.RightControl);

        AltDown = GetKeyDown(KeyCode.LeftAlt) || GetKeyDown(KeyCode.RightAlt);
        Alt = AltDown || GetKey(KeyCode.LeftAlt) || GetKey(KeyCode.RightAlt);
        // Alt is also pushed straight into XRRigPTW.SeleccionandoSubAssets.
        XRRigPTW.SeleccionandoSubAssets = Alt;
        AltUp = GetKeyUp(KeyCode.LeftAlt) || GetKeyUp(KeyCode.RightAlt);

        ShiftDown = GetKeyDown(KeyCode.LeftShift) || GetKeyDown(KeyCode.RightShift);
        Shift = ShiftDown || GetKey(KeyCode.LeftShift) || GetKey(KeyCode.RightShift);
        ShiftUp = GetKeyUp(KeyCode.LeftShift) || GetKeyUp(KeyCode.RightShift);

        escapeDown = GetKeyDown(KeyCode.Escape);

        EnterDown = GetKeyDown(KeyCode.Return) || GetKeyDown(KeyCode.KeypadEnter);
        Enter = EnterDown || GetKey(KeyCode.Return) || GetKey(KeyCode.KeypadEnter);
        EnterUp = GetKeyUp(KeyCode.Return) || GetKeyUp(KeyCode.KeypadEnter);

        // Jump and Sprint read UInput directly, without the input-field check; UpdateModoJuego
        // reads Jump again and may add the pad's A.
        Jump_Down = UInput.GetButtonDown("Jump");
        Jump = Jump_Down || UInput.GetButton("Jump");

        Sprint_down = UInput.GetButtonDown("Sprint");
        // Crawling is a press pulse, true only on the frame the button goes down.
        Crawling = UInput.GetButtonDown("Crawling");

        Sprint = UInput.GetButton("Sprint");
        Sprint_up = UInput.GetButtonUp("Sprint");

        // Writing the press pulse through Fly_Down toggles Flying once per press.
        Fly_Down = UInput.GetButtonDown("Fly");


        Jump_Up = UInput.GetButtonUp("Jump");




        GetHorizontalVertical();
        // In game mode the pad, fire and camera steps run after the stick values are final.
        // Otherwise only Fire1 and Fire2 are cleared, and fields such as Fire1_Down, throttleAxis
        // or TipoArma keep their last values.
        if (ModoJuego)
        {
            UpdateModoJuego();
            SelecciondeArmas();
            UpdateColocarCamaraVR();
        }
        else
        {
            Fire1  = false;
            Fire2  = false;
        }

        // Raised last, so subscribers see every value computed in this call.
        AfterValuesUpdate?.Invoke(ModoJuego);
    }

    /// <summary>
    /// Acts only in XBoxOne mode and reads Input directly, so pad buttons still register while an
    /// input field has focus.
    /// </summary>
    private static void UpdateBotonesMando()
    {
        if (TipoMandoControl == TipoMandoControlenum.XBoxOne)
        {
            A_Down = Input.GetKeyDown(KeyCode.JoystickButton0);
            A = A_Down || Input.GetKey(KeyCode.JoystickButton0);
            A_Up = Input.GetKeyUp(KeyCode.JoystickButton0);

            B_Down = Input.GetKeyDown(KeyCode.JoystickButton1);
            B = B_Down || Input.GetKey(KeyCode.JoystickButton1);
            B_Up = Input.GetKeyUp(KeyCode.JoystickButton1);

            X_Down = Input.GetKeyDown(KeyCode.JoystickButton2);
            X = X_Down || Input.GetKey(KeyCode.JoystickButton2);
            X_Up = Input.GetKeyUp(KeyCode.JoystickButton2);

            Y_Down = Input.GetKeyDown(KeyCode.JoystickButton3);
            Y = Y_Down || Input.GetKey(KeyCode.JoystickButton3);
            Y_Up = Input.GetKeyUp(KeyCode.JoystickButton3);

            Menu_Down = Input.GetKeyDown(KeyCode.JoystickButton7);
            Menu = Menu_Down || Input.GetKey(KeyCode.JoystickButton7);
            Menu_Up = Input.GetKeyUp(KeyCode.JoystickButton7);

            Opciones_Down = Input.GetKeyDown(KeyCode.JoystickButton6);
            Opciones = Opciones_Down || Input.GetKey(KeyCode.JoystickButton6);
            Opciones_Up = Input.GetKeyUp(KeyCode.JoystickButton6);

        }
    }
    #endregion
    /// <summary>
    /// Fire and Jump are set from named buttons first. The XBoxOne block then ORs in shoulders,
    /// stick diagonals, triggers and A, so the pad can only add presses, never clear one.
    /// </summary>
    static void UpdateModoJuego()//solo cuando se juega
    {
        UpdateBotonesMando();

        Fire1_Down = UInput.GetButtonDown("Fire");
        Fire1 = Fire1_Down || UInput.GetButton("Fire");

        Fire2_Down = UInput.GetButtonDown("Fire2");
        Fire2 = Fire2_Down || UInput.GetButton("Fire2");

        Jump_Down = UInput.GetButtonDown("Jump");
        Jump = Jump_Down || UInput.GetButton("Jump");
        Jump_Up = UInput.GetButtonUp("Jump");

        throttleAxis = (Fire1) ? 1 : 0;
        brakeAxis = (Fire2) ? 1 : 0;
        HandBreak = (Jump);

        // Q and E count while held or on their press frame.
        GirozIzquierda = GetKey(KeyCode.Q) || GetKeyDown(KeyCode.Q);
        GiroDerecha = GetKey(KeyCode.E) || GetKeyDown(KeyCode.E);

        if (TipoMandoControl == TipoMandoControlenum.XBoxOne)
        {
            LB_Down = Input.GetKeyDown(KeyCode.JoystickButton4);
            LB = LB_Down || Input.GetKey(KeyCode.JoystickButton4);
            LB_Up = Input.GetKeyUp(KeyCode.JoystickButton4);


            RB_Down = Input.GetKeyDown(KeyCode.JoystickButton5);
            RB = RB_Down || Input.GetKey(KeyCode.JoystickButton5);
            RB_Up = Input.GetKeyUp(KeyCode.JoystickButton5);

      

            GiroDerecha = GiroDerecha || RB;
            GirozIzquierda = GirozIzquierda || LB;

            // Left stick diagonals: Horizontal 0.6 with Vertical -0.7 sets GiroDerecha_LeftSeta,
            // while Horizontal 0.6 with Vertical 0.2 sets nothing, because the vertical must also
            // pass ±0.5.
            GiroDerecha_LeftSeta = Horizontal>0.5 && (Vertical<-0.5f ||Vertical>0.5f);
            GirozIzquierda_LeftSeta = Horizontal<-0.5 && (Vertical < -0.5f ||Vertical > 0.5f);

            // Same diagonal test on the right stick, read through Mouse_X and Mouse_Y, which
            // already include the mouse and the scaled stick.
            GiroDerecha_RigthSeta = Mouse_X > 0.5 && (Mouse_Y < -0.5f ||Mouse_Y > 0.5f);
            GirozIzquierda_RigthSeta = Mouse_X < -0.5 && (Mouse_Y < -0.5f ||Mouse_Y > 0.5f);

            // Trigger axes add on top of the 0 or 1 from the buttons, so the total can exceed 1.
            // The 0.5 threshold then turns the analog trigger into a fire press; Down only on the
            // frame it crosses.
            throttleAxis += UInput.GetAxis("Xbox1_Fire1");
            brakeAxis += UInput.GetAxis("Xbox1_Fire2");
            // Example: with Fire released, a trigger going from 0.4 to 0.6 gives Fire1_Down true
            // on the 0.6 frame only, since Fire1Gatillo is already true on the next frame.
            Fire1_Down = Fire1_Down || (throttleAxis > 0.5f && !Fire1Gatillo);
            Fire1Gatillo = throttleAxis > 0.5f;
            Fire1 = Fire1_Down || Fire1Gatillo;
            Fire2_Down = Fire2_Down || (brakeAxis > 0.5f && !Fire2Gatillo);
            Fire2Gatillo = brakeAxis > 0.5f;
            Fire2 = Fire2_Down || Fire2Gatillo;

            // A acts as Jump on the pad, and HandBreak is recomputed from the merged Jump.
            Jump_Down = Jump_Down || A_Down;
            Jump_Up = Jump_Up || A_Up;

            Jump =Jump || A;
            HandBreak = Jump;
        }
    }

    #region desActivarActivarCursorMouse



    /// <summary>
    /// Locks and hides the cursor through CursorPTW.
    /// </summary>
    public static void CursorDesactivar()
    {
        CursorPTW.lockState = CursorLockMode.Locked;
        CursorPTW.visible = false;
    }

    public static void CursorActivar()
    {
        CursorPTW.lockState = CursorLockMode.None;
        CursorPTW.visible = true;
    }

    /// <summary>
    /// Decides on lockState alone: any state other than Locked becomes Locked and hidden.
    /// </summary>
    public static void CursorSwich()
    {
        if (CursorPTW.lockState == CursorLockMode.Locked)
        {
            CursorPTW.lockState = CursorLockMode.None;
            CursorPTW.visible = true;
        }
        else
        {
            CursorPTW.lockState = CursorLockMode.Locked;
            CursorPTW.visible = false;
        }
    }
    #endregion

    #region cursor
    /// <summary>
    /// Forwards a cursor visibility change to CursorVisibleChange, and does nothing when no handler
    /// is attached. Update hands this method to CursorPTW.AsociarEvento on each call.
    /// </summary>
    public static void CursorStateChange(bool valor)
    {
        CursorVisibleChange?.Invoke(valor);
    }

    public static event BoolDelegate CursorVisibleChange;
    #endregion

    /// <summary>
    /// Delta and the place flag start from zero on every call, and later steps overwrite earlier
    /// ones. ColocarCamaraVR comes from the one-shot request or from left and right mouse held
    /// together, and the middle button copies the mouse delta into x and y.
    /// </summary>
    public static void UpdateColocarCamaraVR()
    {
         DeltaCamaraVR = Vector3.zero;
        ColocarCamaraVR = false;
        if (ObligarColocarCamaraVR || (GetMouseButton(MouseButtonPTW.Izquierdo) && (GetMouseButton(MouseButtonPTW.Derecho))))
        {
            ColocarCamaraVR = true;
            ObligarColocarCamaraVR = false;
        }
       
        if (GetMouseButton(MouseButtonPTW.Centro))
        {
            DeltaCamaraVR = new Vector3(MouseDelta.x, MouseDelta.y, 0);
        }
        switch (TipoMandoControl)
        {
            // Mouse mode scales the whole delta, including the wheel in z, and returns. The scale
            // is 0.01 by default, 0.1 with Control and 1 with Shift, and Shift wins when both are
            // held. Example: delta (2, -1), wheel 1 and Control give (0.2, -0.1, 0.1).
            case TipoMandoControlenum.Mouse:
                var d = 0.01f;
                if (Control)
                    d = 0.1f;

                if (Shift)
                    d = 1f;
                DeltaCamaraVR = new Vector3(DeltaCamaraVR.x, DeltaCamaraVR.y, MouseWheel.y) * d;
                return;
            case TipoMandoControlenum.XBoxOne:
                break;
            default:
                return;
        }

        // XBoxOne only from here: in VR, a non-zero camera offset in x or z replaces the delta at
        // one hundredth of its size.
        if (XRRigPTW.VRPTWActiva)
        {
            if (CamaraOffset.x != 0 || CamaraOffset.z != 0)
                DeltaCamaraVR = CamaraOffset * 0.01f;

        }

        // Holding JoystickButton9 switches to the mouse delta scaled by 0.01, with no z.
        if (Input.GetKey(KeyCode.JoystickButton9))
        {
            DeltaCamaraVR = new Vector3(MouseDelta.x * 0.01f, MouseDelta.y * 0.01f, 0);
        }

        // Holding JoystickButton8 places the camera, zeroes the delta and requests an offset
        // reset; because it comes last it overrides the steps above.
        if (Input.GetKey(KeyCode.JoystickButton8))
        {
            ColocarCamaraVR = true;
            DeltaCamaraVR = Vector3.zero;
            CamaraOffsetReset = true;
        }


    }
    #region seleccionar Armas
    /// <summary>
    /// Slot buttons act on release, and the else-if chain handles only the first one released in a
    /// frame. Releasing the slot already selected sets DesactivarArma and clears GetKeyDown_Arma,
    /// while TipoArma keeps that slot. Example: with Arma2 selected, releasing Arma2 deactivates,
    /// and releasing Arma3 selects it and sets GetKeyDown_Arma.
    /// </summary>
    private static void SelecciondeArmas()
    {
        GetKeyDown_Arma = false;
        DesactivarArma = false;
        if (GetButtonUP("Arma1"))
        {
            GetKeyDown_Arma = true;
            if (TipoArma == TipoArmaPTW.Arma1)
            {
                DesactivarArma = true;
                GetKeyDown_Arma = false;
            }
            TipoArma = TipoArmaPTW.Arma1;
           
        }
        else if (GetButtonUP("Arma2"))
        {
            GetKeyDown_Arma = true;
            if (TipoArma == TipoArmaPTW.Arma2)
            {
                DesactivarArma = true;
                GetKeyDown_Arma = false;
            }
            TipoArma = TipoArmaPTW.Arma2;
          
        }
        else if (GetButtonUP("Arma3"))
        {
            GetKeyDown_Arma = true;
            if (TipoArma == TipoArmaPTW.Arma3)
            {
                DesactivarArma = true;
                GetKeyDown_Arma = false;
            }
            TipoArma = TipoArmaPTW.Arma3;
          
        }
        else if (GetButtonUP("Arma4"))
        {
            GetKeyDown_Arma = true;
            if (TipoArma == TipoArmaPTW.Arma4)
            {
                DesactivarArma = true;
                GetKeyDown_Arma = false;
            }
            TipoArma = TipoArmaPTW.Arma4;
           
        }
        else if (GetButtonUP("Arma5"))
        {
            GetKeyDown_Arma = true;
            if (TipoArma == TipoArmaPTW.Arma5)
            {
                DesactivarArma = true;
                GetKeyDown_Arma = false;
            }
            TipoArma = TipoArmaPTW.Arma5;
           
        }
        else if (GetButtonUP("Arma6"))
        {
            GetKeyDown_Arma = true;
            if (TipoArma == TipoArmaPTW.Arma6)
            {
                DesactivarArma = true;
                GetKeyDown_Arma = false;
            }
            TipoArma = TipoArmaPTW.Arma6;
           
        }
        else if (GetButtonUP("Arma7"))
        {
            GetKeyDown_Arma = true;
            if (TipoArma == TipoArmaPTW.Arma7)
            {
                DesactivarArma = true;
                GetKeyDown_Arma = false;
            }
            TipoArma = TipoArmaPTW.Arma7;
          
        }

        // The B cycle runs after the slot buttons, so on the same frame it starts from whatever
        // slot they chose.
        if (TipoMandoControl == TipoMandoControlenum.XBoxOne)
        {
            if (B_Down)
            {
                // B cycles through the slots. From none (255) the byte wraps to 0, Arma1. Past
                // Arma7 it wraps to none and deactivates.
                var t = (byte)((int)TipoArma + 1);

                if (t > (byte)TipoArmaPTW.Arma7)
                {
                    TipoArma = TipoArmaPTW.none;
                    DesactivarArma = true;
                    // Returning here leaves GetKeyDown_Arma as set above, which is false unless a
                    // slot button was also released.
                    return;
                }

                TipoArma = (TipoArmaPTW)t;
                GetKeyDown_Arma = true;

            }

        }
    }
    #endregion

    #region FuncionesOriginales 
    /// <summary>
    /// An empty module always passes the module check, so only focus matters.
    /// </summary>
    static bool GetKey(KeyCode key)
    {
        return GetKey(key, "");
    }

    /// <summary>
    /// Calls GetKey(key), so the modulo argument plays no part: the active module never blocks it,
    /// but an input field with focus still does.
    /// </summary>
    public static bool GetKeyAdmin(KeyCode key,string modulo)
    {
        return GetKey(key);
    }

    public static bool GetKey(KeyCode key, string Modulo)
    {
        if (Modulo == "" || ModuloActivo == "" || Modulo == ModuloActivo)
        {
            if (EsInputFieldCurrentSelectedObject)
                return false;
            return Input.GetKey(key);
        }
        return false;
    }

    /// <summary>
    /// Replaces any active module without checking whether another one holds it.
    /// </summary>
    public static void SetModuloActivo(string Name)
    {
        ModuloActivo = Name;
    }

    /// <summary>
    /// Only the owner, or a call with an empty name, can clear the module; any other name leaves it
    /// in place and logs an error.
    /// </summary>
    public static void ReleaseModuloActivo(string Name)
    {
        if (Name == "" || ModuloActivo == Name)
        {
            ModuloActivo = "";
        }
        else
            DebugPTW.LogError("El Modulo: " + Name + " No puede liberar el ModuloActivo es : " + ModuloActivo);
    }

    static bool GetKeyDown(KeyCode key)
    {
        return GetKeyDown(key, "");
    }

    /// <summary>
    /// Uses the same module check as GetKey. With an input field focused, the result is false
    /// unless PermitirInputFiledNumerico is set and the field is numeric. Passing
    /// comprobarinputfield as false skips the focus check altogether.
    /// </summary>
    public static bool GetKeyDown(KeyCode key, string Modulo,bool PermitirInputFiledNumerico=false,bool comprobarinputfield=true)
    {
        if (Modulo == "" || ModuloActivo == "" || Modulo == ModuloActivo)
        {
            if (comprobarinputfield && EsInputFieldCurrentSelectedObject)
            {
                if (!PermitirInputFiledNumerico)
                {
                    return false;
                }
                else
                {
                   
                        return EsInputFieldNumerico && Input.GetKeyDown(key);
                    
                }
            }
               
            return Input.GetKeyDown(key);
        }
        return false;
    }
    /// <summary>
    /// The string key, key-up and mouse variants skip the module check and only apply the focus
    /// check.
    /// </summary>
    public static bool GetKeyDown(string name)
    {
        if (EsInputFieldCurrentSelectedObject)
            return false;

        return Input.GetKeyDown(name);
    }
    public static bool GetKeyUp(KeyCode key)
    {
        if (EsInputFieldCurrentSelectedObject)
            return false;

        return Input.GetKeyUp(key);
    }

    /// <summary>
    /// The enum overloads cast to an int and pass it on as Unity's mouse button index.
    /// </summary>
    public static bool GetMouseButtonUp(MouseButtonPTW button)
    {
        return GetMouseButtonUp((int)button);
    }
    public static bool GetMouseButtonDown(MouseButtonPTW button)
    {
        return GetMouseButtonDown((int)button);
    }
    public static bool GetMouseButton(MouseButtonPTW button)
    {
        return GetMouseButton((int)button);
    }
    public static bool GetMouseButton(int button)
    {
        if (EsInputFieldCurrentSelectedObject)
            return false;

        return Input.GetMouseButton(button);
    }
    public static bool GetMouseButtonDown(int button)
    {
        if (EsInputFieldCurrentSelectedObject)
            return false;

        return Input.GetMouseButtonDown(button);
    }
    public static bool GetMouseButtonUp(int button)
    {
        if (EsInputFieldCurrentSelectedObject)
            return false;

        return Input.GetMouseButtonUp(button);
    }
    /// <summary>
    /// Named-button wrappers read UInput and report nothing while an input field has focus;
    /// SelecciondeArmas uses GetButtonUP for its slot buttons.
    /// </summary>
    public static bool GetButtonUP(string NombreBoton)
    {
        if (EsInputFieldCurrentSelectedObject)
            return false;

        return UInput.GetButtonUp(NombreBoton);
    }

    public static bool GetButtonDown(string NombreBoton)
    {
        if (EsInputFieldCurrentSelectedObject)
            return false;

        return UInput.GetButtonDown(NombreBoton);
    }

    public static bool GetButton(string NombreBoton)
    {
        if (EsInputFieldCurrentSelectedObject)
            return false;

        return UInput.GetButton(NombreBoton);
    }
    /// <summary>
    /// Returns 0 while an input field has focus.
    /// </summary>
    public static float GetAxis(string button)
    {
        if (EsInputFieldCurrentSelectedObject)
            return 0f;

        return UInput.GetAxis(button);
    }

    /// <summary>
    /// Reads Input directly without the focus check, so it reports Backspace, Tab or Enter, held or
    /// pressed, even while typing.
    /// </summary>
    public static bool esTabBarraEnter()
    {
        return Input.GetKey(KeyCode.Backspace) || Input.GetKey(KeyCode.Tab) || Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter) ||
            Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Tab) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter);
    }

  
    #endregion


    #region pila metodos

    public static Stack<string> MA = new Stack<string>();


    /// <summary>
    /// Name of the module that currently owns the keys; empty means none does, and every module's
    /// calls pass.
    /// </summary>
    public static string ModuloActivo = "";

    #endregion

    #region cancelamiento de inputs
    public static bool Cancel = false;
    #endregion

    #region eventos
    public delegate void BoolDelegate(bool Activo);
    public delegate void BoolDelegateModoJuego(bool ModoJuego);
    #endregion

    /// <summary>
    /// UpdateColocarCamaraVR returns early for any value other than these two.
    /// </summary>
    public enum TipoMandoControlenum
    {
        Mouse = -1,
        XBoxOne = 0,

    }
    /// <summary>
    /// tipo de arma que se esta usando en ese instante
    /// </summary>
    public enum TipoArmaPTW
    {
        /// <summary>
        /// none is 255 so the B-button cycle, counting in a byte, goes from none to Arma1.
        /// </summary>
        none=255,
        /// <summary>
        /// Slots run consecutively from 0, so the B cycle's +1 steps to the next one, and Arma7 is
        /// the upper bound it checks.
        /// </summary>
        Arma1 = 0,
        Arma2 = 1,
        Arma3 = 2,
        Arma4 = 3,
        Arma5 = 4,
        Arma6 = 5,
        Arma7 = 6,
    }

}
