/*
 * Reads device tilt, touches and gamepads each frame and turns them into a steering vector
 * (m_v2ArrawAxe), a swipe dash direction (m_v2DashAxe) and on-screen button presses. Initail must
 * run first: it loads the saved tilt zero and sensitivity, builds the four-slot touch tracker
 * pool, the per-controller lookup tables and the connected-controller list. OnTick then reads the
 * accelerometer, steering by tilt when the on-screen joystick setting is off, and routes each
 * touch through MouseDown, MouseMove or MouseUp to the joystick, a button area or a dash, in
 * canvas coordinates from GetScreenPos. The gamepad queries map a 1-based player number to the
 * controller type RefreshJoy found, then to an input-axis name or a Joystick-button key code taken
 * from the tables.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class OInputManager  {
    /// <summary>
    /// When true, CheckInputTouch also feeds mouse button 0 through the touch path, using
    /// __kMouseFingerID as its finger ID.
    /// </summary>
    bool CHECK_MOUSE = false;

    /// <summary>
    /// Multiplied by the canvas width to get the joystick radius in canvas units, e.g. 0.1 × 1000 =
    /// 100; Initail resets it to 0.1.
    /// </summary>
    public float m_fJoystickWidth = 0.1f; //in percentage 0-1

    /// <summary>
    /// OnTick zeroes this every frame, so it is nonzero only when tilt or a held joystick touch
    /// sets it that frame; x grows to the right, y grows upward, and each component is clamped to
    /// ±3.
    /// </summary>
    public Vector2 m_v2ArrawAxe = new Vector2(0, 0);//normalized value of arraw.
    /// <summary>
    /// Holds the last dash direction, with x negated from the raw difference; OnTick does not reset
    /// it, so it keeps its value until the next dash.
    /// </summary>
    public Vector2 m_v2DashAxe = new Vector2(0, 0);

    /// <summary>
    /// Accelerometer reading with x and y swapped and the new y negated, the same remap that
    /// Calibrate and SlowCalibrate use, so it can be compared directly with m_vStandardGravity.
    /// </summary>
    public Vector3 m_v3Gravity = new Vector3(0,0,0);
    /// <summary>
    /// Tilt reference that counts as no steering: CheckGravity measures each reading against it,
    /// Calibrate sets it outright and SlowCalibrate drifts it toward the current reading.
    /// </summary>
    public Vector3 m_vStandardGravity = new Vector3(0.5f,0,-0.5f);

    /// <summary>
    /// Kept within 0.001–0.999 by SetSensivity, which also derives m_fSensitivityRate from it.
    /// </summary>
    public float m_fSensitivity = 0.6f;
    /// <summary>
    /// Divisor in CheckGravity, so a smaller rate gives a larger steering value for the same tilt.
    /// </summary>
    public float m_fSensitivityRate = 1;

    /// <summary>
    /// Joystick centre in canvas units: the point where the joystick touch began, clamped into the
    /// left part of the canvas.
    /// </summary>
    public Vector3 m_vJoyStickAnche = new Vector3(0, 0, 0);
    /// <summary>
    /// Current stick point, kept within one joystick radius of the anchor; its offset from the
    /// anchor is the steering vector.
    /// </summary>
    public Vector3 m_vJoyStickMid = new Vector3(0, 0, 0);
    /// <summary>
    /// Maps on-screen button names to EGameButton values; a pressed name missing from this table
    /// still reaches the menu, by name only.
    /// </summary>
    public Hashtable m_pGameButtons;
    /// <summary>
    /// Parallel to m_pGameButtonNames: the area at index i belongs to the name at index i, so the
    /// names array must be at least as long as this one.
    /// </summary>
    public Rect[] m_pGameButtonAreas;
    public string[] m_pGameButtonNames;
    /// <summary>
    /// Only ever set to zero, by RefreshJoy.
    /// </summary>
    public float m_fRefreshJoystickTypeTime; 
    /*
    ----------------0=BLUETOOTH JOYSTICK
    ----------------1=B
    ----------------2=MOTIONINJOY VIRTUAL GAME CONTROLLER
    ----------------3=PLAYSTATION(R)3 CONTROLLER
    ----------------4=XBOX 360 WIRELESS RECEIVER
    ----------------5=CONTROLLER (AFTERGLOW GAMEPAD FOR XBOX 360)
    ----------------5=CONTROLLER (ROCK CANDY GAMEPAD FOR XBOX 360)
    ----------------5=CONTROLLER (XBOX 360 WIRELESS RECEIVER FOR WINDOWS)
    ----------------5=MICROSOFT X-BOX 360 PAD
    ----------------5=CONTROLLER (XBOX 360 FOR WINDOWS)
    ----------------6=GENERIC X-BOX PAD
    */
    public EGameJoyType[] m_eJoyType;

    /// <summary>
    /// Indexed [controller type, EJoyStickAxis]; filled in Initail.
    /// </summary>
    public string[,] m_sStickOrder;
    /// <summary>
    /// Indexed [controller type, EConsoleKey]; filled in Initail.
    /// </summary>
    public string[,] m_sKeyOrder;
    public float[,] m_fAxisFactor;
    /// <summary>
    /// Ten flags, all cleared by Initail.
    /// </summary>
    protected bool[] m_bConsoleArrowDown;
    /// <summary>
    /// Ensures at most one touch drives the joystick; ProcessTouchDown sets it, and ProcessTouchUp
    /// or the owning tracker's Free clears it.
    /// </summary>
    public bool m_bHasJoyStickTouch = false;
    /// <summary>
    /// Fixed pool of __kMostSupportTouch (4) trackers; a tracker whose finger ID is
    /// __kInvalidFingerID is free for a new touch.
    /// </summary>
    protected STouchTracker[] m_TouchTrackers;

    /// <summary>
    /// Must run before OnTick and before any gamepad query, since those index the tracker pool, the
    /// lookup tables and m_eJoyType without null checks.
    /// </summary>
    public void Initail(EGameMode eMode){
        m_vStandardGravity = m_vStandardGravity.normalized;
        // The saved tilt level and sensitivity (ODataManager settings) take over from the defaults.
        m_vStandardGravity = new Vector3(ODataManager.m_fGravityZeroX, ODataManager.m_fGravityZeroY, ODataManager.m_fGravityZeroZ);
        // Goes through SetSensivity so the saved value is clamped and m_fSensitivityRate is
        // derived from it.
        SetSensivity(ODataManager.m_fGravitySensitive);
        m_bHasJoyStickTouch = false;
        m_vJoyStickAnche = new Vector3(0,0,0);
        m_vJoyStickMid = new Vector3(0,0,0);
		// Each tracker's m_iTrackerIndex equals its array position, which is what the FindTracker
		// methods return and the callers use to index this array.
		m_TouchTrackers = new STouchTracker[(int)ETouchConst.__kMostSupportTouch];
        for(int i =0;i< (int)ETouchConst.__kMostSupportTouch; ++i){
            m_TouchTrackers[i] = new STouchTracker();
            m_TouchTrackers[i].m_iTrackerIndex = i;
        }
        m_fJoystickWidth = 0.1f;

        // Keys must match the names that arrive from RegisterGameButtons for PressGameButton to
        // resolve an EGameButton.
        m_pGameButtons = new Hashtable();
        m_pGameButtons.Add("pauseBtn", EGameButton.EGB_Pause );
        m_pGameButtons.Add("s0", EGameButton.EGB_Bomb0 );
        m_pGameButtons.Add("s1", EGameButton.EGB_Bomb1 );
        m_pGameButtons.Add("s2", EGameButton.EGB_Bomb2 );
        
        m_bConsoleArrowDown = new bool[10];
        for(int i=0;i<10;++i){
            m_bConsoleArrowDown[i] = false;
        }
        // Unity treats every axis as zero and every key as released for one frame, so input held
        // before initialization does not leak into the first reads.
        Input.ResetInputAxes();
        // Rows are controller types and columns are axes. Stick entries are codes that GetAxis
        // appends to "j" plus the player number to form an input-axis name, while D-pad and
        // trigger entries are button numbers formatted into "Joystick{player}Button{n}". An empty
        // entry means no mapping, and any type not filled below keeps null entries, which the
        // getters treat the same way.
        m_sStickOrder = new string[(int)EGameJoyType.EGJT_Max, (int)EJoyStickAxis.EJSA_Max];
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOX, (int)EJoyStickAxis.EJSA_MX] = "1";
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOX, (int)EJoyStickAxis.EJSA_MY] = "2";
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOX, (int)EJoyStickAxis.EJSA_RX] = "3";
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOX, (int)EJoyStickAxis.EJSA_RY] = "4";
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOX, (int)EJoyStickAxis.EJSA_DPU] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOX, (int)EJoyStickAxis.EJSA_DPD] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOX, (int)EJoyStickAxis.EJSA_DPL] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOX, (int)EJoyStickAxis.EJSA_DPR] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOX, (int)EJoyStickAxis.EJSA_LX] = "5";
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOX, (int)EJoyStickAxis.EJSA_LY] = "6";
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOX, (int)EJoyStickAxis.EJSA_LT] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOX, (int)EJoyStickAxis.EJSA_RT] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOX, (int)EJoyStickAxis.EJSA_L1] = "7";
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOX, (int)EJoyStickAxis.EJSA_R1] = "8";

        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXSZ1, (int)EJoyStickAxis.EJSA_MX] = "1";
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXSZ1, (int)EJoyStickAxis.EJSA_MY] = "2";
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXSZ1, (int)EJoyStickAxis.EJSA_RX] = "3";
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXSZ1, (int)EJoyStickAxis.EJSA_RY] = "4";
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXSZ1, (int)EJoyStickAxis.EJSA_DPU] = "2";
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXSZ1, (int)EJoyStickAxis.EJSA_DPD] = "3";
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXSZ1, (int)EJoyStickAxis.EJSA_DPL] = "0";
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXSZ1, (int)EJoyStickAxis.EJSA_DPR] = "1";
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXSZ1, (int)EJoyStickAxis.EJSA_LX] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXSZ1, (int)EJoyStickAxis.EJSA_LY] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXSZ1, (int)EJoyStickAxis.EJSA_LT] = "6";
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXSZ1, (int)EJoyStickAxis.EJSA_RT] = "7";
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXSZ1, (int)EJoyStickAxis.EJSA_L1] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXSZ1, (int)EJoyStickAxis.EJSA_R1] = string.Empty;

        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXWireless, (int)EJoyStickAxis.EJSA_MX] = "1";
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXWireless, (int)EJoyStickAxis.EJSA_MY] = "2";
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXWireless, (int)EJoyStickAxis.EJSA_RX] = "4";
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXWireless, (int)EJoyStickAxis.EJSA_RY] = "5";
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXWireless, (int)EJoyStickAxis.EJSA_DPU] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXWireless, (int)EJoyStickAxis.EJSA_DPD] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXWireless, (int)EJoyStickAxis.EJSA_DPL] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXWireless, (int)EJoyStickAxis.EJSA_DPR] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXWireless, (int)EJoyStickAxis.EJSA_LX] = "7";
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXWireless, (int)EJoyStickAxis.EJSA_LY] = "8";
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXWireless, (int)EJoyStickAxis.EJSA_LT] = "6";
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXWireless, (int)EJoyStickAxis.EJSA_RT] = "7";
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXWireless, (int)EJoyStickAxis.EJSA_L1] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_XBOXWireless, (int)EJoyStickAxis.EJSA_R1] = string.Empty;

        m_sStickOrder[(int)EGameJoyType.EGJT_Ouya, (int)EJoyStickAxis.EJSA_MX] = "1";
        m_sStickOrder[(int)EGameJoyType.EGJT_Ouya, (int)EJoyStickAxis.EJSA_MY] = "2";
        m_sStickOrder[(int)EGameJoyType.EGJT_Ouya, (int)EJoyStickAxis.EJSA_RX] = "3";
        m_sStickOrder[(int)EGameJoyType.EGJT_Ouya, (int)EJoyStickAxis.EJSA_RY] = "4";
        m_sStickOrder[(int)EGameJoyType.EGJT_Ouya, (int)EJoyStickAxis.EJSA_DPU] = "8";
        m_sStickOrder[(int)EGameJoyType.EGJT_Ouya, (int)EJoyStickAxis.EJSA_DPD] = "9";
        m_sStickOrder[(int)EGameJoyType.EGJT_Ouya, (int)EJoyStickAxis.EJSA_DPL] = "10";
        m_sStickOrder[(int)EGameJoyType.EGJT_Ouya, (int)EJoyStickAxis.EJSA_DPR] = "11";
        m_sStickOrder[(int)EGameJoyType.EGJT_Ouya, (int)EJoyStickAxis.EJSA_LX] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_Ouya, (int)EJoyStickAxis.EJSA_LY] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_Ouya, (int)EJoyStickAxis.EJSA_LT] = "4";
        m_sStickOrder[(int)EGameJoyType.EGJT_Ouya, (int)EJoyStickAxis.EJSA_RT] = "5";
        m_sStickOrder[(int)EGameJoyType.EGJT_Ouya, (int)EJoyStickAxis.EJSA_L1] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_Ouya, (int)EJoyStickAxis.EJSA_R1] = string.Empty;

        m_sStickOrder[(int)EGameJoyType.EGJT_HID, (int)EJoyStickAxis.EJSA_MX] = "1";
        m_sStickOrder[(int)EGameJoyType.EGJT_HID, (int)EJoyStickAxis.EJSA_MY] = "2";
        m_sStickOrder[(int)EGameJoyType.EGJT_HID, (int)EJoyStickAxis.EJSA_RX] = "3";
        m_sStickOrder[(int)EGameJoyType.EGJT_HID, (int)EJoyStickAxis.EJSA_RY] = "4";
        m_sStickOrder[(int)EGameJoyType.EGJT_HID, (int)EJoyStickAxis.EJSA_DPU] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_HID, (int)EJoyStickAxis.EJSA_DPD] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_HID, (int)EJoyStickAxis.EJSA_DPL] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_HID, (int)EJoyStickAxis.EJSA_DPR] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_HID, (int)EJoyStickAxis.EJSA_LX] = "5";
        m_sStickOrder[(int)EGameJoyType.EGJT_HID, (int)EJoyStickAxis.EJSA_LY] = "6";
        m_sStickOrder[(int)EGameJoyType.EGJT_HID, (int)EJoyStickAxis.EJSA_LT] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_HID, (int)EJoyStickAxis.EJSA_RT] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_HID, (int)EJoyStickAxis.EJSA_L1] = "8";
        m_sStickOrder[(int)EGameJoyType.EGJT_HID, (int)EJoyStickAxis.EJSA_R1] = "7";

        m_sStickOrder[(int)EGameJoyType.EGJT_PS3, (int)EJoyStickAxis.EJSA_MX] = "1";
        m_sStickOrder[(int)EGameJoyType.EGJT_PS3, (int)EJoyStickAxis.EJSA_MY] = "2";
        m_sStickOrder[(int)EGameJoyType.EGJT_PS3, (int)EJoyStickAxis.EJSA_RX] = "3";
        m_sStickOrder[(int)EGameJoyType.EGJT_PS3, (int)EJoyStickAxis.EJSA_RY] = "6";
        m_sStickOrder[(int)EGameJoyType.EGJT_PS3, (int)EJoyStickAxis.EJSA_DPU] = "3";
        m_sStickOrder[(int)EGameJoyType.EGJT_PS3, (int)EJoyStickAxis.EJSA_DPD] = "4";
        m_sStickOrder[(int)EGameJoyType.EGJT_PS3, (int)EJoyStickAxis.EJSA_DPL] = "5";
        m_sStickOrder[(int)EGameJoyType.EGJT_PS3, (int)EJoyStickAxis.EJSA_DPR] = "6";
        m_sStickOrder[(int)EGameJoyType.EGJT_PS3, (int)EJoyStickAxis.EJSA_LX] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_PS3, (int)EJoyStickAxis.EJSA_LY] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_PS3, (int)EJoyStickAxis.EJSA_LT] = "6";
        m_sStickOrder[(int)EGameJoyType.EGJT_PS3, (int)EJoyStickAxis.EJSA_RT] = "7";
        m_sStickOrder[(int)EGameJoyType.EGJT_PS3, (int)EJoyStickAxis.EJSA_L1] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_PS3, (int)EJoyStickAxis.EJSA_R1] = string.Empty;

        m_sStickOrder[(int)EGameJoyType.EGJT_PS2, (int)EJoyStickAxis.EJSA_MX] = "1";
        m_sStickOrder[(int)EGameJoyType.EGJT_PS2, (int)EJoyStickAxis.EJSA_MY] = "2";
        m_sStickOrder[(int)EGameJoyType.EGJT_PS2, (int)EJoyStickAxis.EJSA_RX] = "3";
        m_sStickOrder[(int)EGameJoyType.EGJT_PS2, (int)EJoyStickAxis.EJSA_RY] = "6";
        m_sStickOrder[(int)EGameJoyType.EGJT_PS2, (int)EJoyStickAxis.EJSA_DPU] = "3";
        m_sStickOrder[(int)EGameJoyType.EGJT_PS2, (int)EJoyStickAxis.EJSA_DPD] = "4";
        m_sStickOrder[(int)EGameJoyType.EGJT_PS2, (int)EJoyStickAxis.EJSA_DPL] = "5";
        m_sStickOrder[(int)EGameJoyType.EGJT_PS2, (int)EJoyStickAxis.EJSA_DPR] = "6";
        m_sStickOrder[(int)EGameJoyType.EGJT_PS2, (int)EJoyStickAxis.EJSA_LX] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_PS2, (int)EJoyStickAxis.EJSA_LY] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_PS2, (int)EJoyStickAxis.EJSA_LT] = "6";
        m_sStickOrder[(int)EGameJoyType.EGJT_PS2, (int)EJoyStickAxis.EJSA_RT] = "7";
        m_sStickOrder[(int)EGameJoyType.EGJT_PS2, (int)EJoyStickAxis.EJSA_L1] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_PS2, (int)EJoyStickAxis.EJSA_R1] = string.Empty;

        m_sStickOrder[(int)EGameJoyType.EGJT_PSSZ1, (int)EJoyStickAxis.EJSA_MX] = "1";
        m_sStickOrder[(int)EGameJoyType.EGJT_PSSZ1, (int)EJoyStickAxis.EJSA_MY] = "2";
        m_sStickOrder[(int)EGameJoyType.EGJT_PSSZ1, (int)EJoyStickAxis.EJSA_RX] = "3";
        m_sStickOrder[(int)EGameJoyType.EGJT_PSSZ1, (int)EJoyStickAxis.EJSA_RY] = "4";
        m_sStickOrder[(int)EGameJoyType.EGJT_PSSZ1, (int)EJoyStickAxis.EJSA_DPU] = "4";
        m_sStickOrder[(int)EGameJoyType.EGJT_PSSZ1, (int)EJoyStickAxis.EJSA_DPD] = "6";
        m_sStickOrder[(int)EGameJoyType.EGJT_PSSZ1, (int)EJoyStickAxis.EJSA_DPL] = "7";
        m_sStickOrder[(int)EGameJoyType.EGJT_PSSZ1, (int)EJoyStickAxis.EJSA_DPR] = "5";
        m_sStickOrder[(int)EGameJoyType.EGJT_PSSZ1, (int)EJoyStickAxis.EJSA_LX] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_PSSZ1, (int)EJoyStickAxis.EJSA_LY] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_PSSZ1, (int)EJoyStickAxis.EJSA_LT] = "10";
        m_sStickOrder[(int)EGameJoyType.EGJT_PSSZ1, (int)EJoyStickAxis.EJSA_RT] = "11";
        m_sStickOrder[(int)EGameJoyType.EGJT_PSSZ1, (int)EJoyStickAxis.EJSA_L1] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_PSSZ1, (int)EJoyStickAxis.EJSA_R1] = string.Empty;

        m_sStickOrder[(int)EGameJoyType.EGJT_Blank, (int)EJoyStickAxis.EJSA_MX] = "1";
        m_sStickOrder[(int)EGameJoyType.EGJT_Blank, (int)EJoyStickAxis.EJSA_MY] = "2";
        m_sStickOrder[(int)EGameJoyType.EGJT_Blank, (int)EJoyStickAxis.EJSA_RX] = "3";
        m_sStickOrder[(int)EGameJoyType.EGJT_Blank, (int)EJoyStickAxis.EJSA_RY] = "4";
        m_sStickOrder[(int)EGameJoyType.EGJT_Blank, (int)EJoyStickAxis.EJSA_DPU] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_Blank, (int)EJoyStickAxis.EJSA_DPD] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_Blank, (int)EJoyStickAxis.EJSA_DPL] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_Blank, (int)EJoyStickAxis.EJSA_DPR] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_Blank, (int)EJoyStickAxis.EJSA_LX] = "5";
        m_sStickOrder[(int)EGameJoyType.EGJT_Blank, (int)EJoyStickAxis.EJSA_LY] = "6";
        m_sStickOrder[(int)EGameJoyType.EGJT_Blank, (int)EJoyStickAxis.EJSA_LT] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_Blank, (int)EJoyStickAxis.EJSA_RT] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_Blank, (int)EJoyStickAxis.EJSA_L1] = "7";
        m_sStickOrder[(int)EGameJoyType.EGJT_Blank, (int)EJoyStickAxis.EJSA_R1] = "8";

        m_sStickOrder[(int)EGameJoyType.EGJT_GameStick, (int)EJoyStickAxis.EJSA_MX] = "1";
        m_sStickOrder[(int)EGameJoyType.EGJT_GameStick, (int)EJoyStickAxis.EJSA_MY] = "2";
        m_sStickOrder[(int)EGameJoyType.EGJT_GameStick, (int)EJoyStickAxis.EJSA_RX] = "3";
        m_sStickOrder[(int)EGameJoyType.EGJT_GameStick, (int)EJoyStickAxis.EJSA_RY] = "4";
        m_sStickOrder[(int)EGameJoyType.EGJT_GameStick, (int)EJoyStickAxis.EJSA_DPU] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_GameStick, (int)EJoyStickAxis.EJSA_DPD] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_GameStick, (int)EJoyStickAxis.EJSA_DPL] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_GameStick, (int)EJoyStickAxis.EJSA_DPR] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_GameStick, (int)EJoyStickAxis.EJSA_LX] = "5";
        m_sStickOrder[(int)EGameJoyType.EGJT_GameStick, (int)EJoyStickAxis.EJSA_LY] = "6";
        m_sStickOrder[(int)EGameJoyType.EGJT_GameStick, (int)EJoyStickAxis.EJSA_LT] = "6";
        m_sStickOrder[(int)EGameJoyType.EGJT_GameStick, (int)EJoyStickAxis.EJSA_RT] = "7";
        m_sStickOrder[(int)EGameJoyType.EGJT_GameStick, (int)EJoyStickAxis.EJSA_L1] = string.Empty;
        m_sStickOrder[(int)EGameJoyType.EGJT_GameStick, (int)EJoyStickAxis.EJSA_R1] = string.Empty;

        // Rows are controller types and columns are EConsoleKey values, eight per row. GetKey
        // formats each entry into "Joystick{player}Button{n}", and an empty or null entry makes it
        // return false.
        m_sKeyOrder = new string[(int)EGameJoyType.EGJT_Max, 8];
        m_sKeyOrder[(int)EGameJoyType.EGJT_HID, (int)EConsoleKey.ECK_1]    = "0";
        m_sKeyOrder[(int)EGameJoyType.EGJT_HID, (int)EConsoleKey.ECK_2]    = "4";
        m_sKeyOrder[(int)EGameJoyType.EGJT_HID, (int)EConsoleKey.ECK_3]    = "1";
        m_sKeyOrder[(int)EGameJoyType.EGJT_HID, (int)EConsoleKey.ECK_4]    = "3";
        m_sKeyOrder[(int)EGameJoyType.EGJT_HID, (int)EConsoleKey.ECK_System]        = "13";
        m_sKeyOrder[(int)EGameJoyType.EGJT_HID, (int)EConsoleKey.ECK_Start]      = "7";
        m_sKeyOrder[(int)EGameJoyType.EGJT_HID, (int)EConsoleKey.ECK_Back]      = "6";
        m_sKeyOrder[(int)EGameJoyType.EGJT_HID, (int)EConsoleKey.ECK_Select]     = "14";

        m_sKeyOrder[(int)EGameJoyType.EGJT_Ouya, (int)EConsoleKey.ECK_1]    = "0";
        m_sKeyOrder[(int)EGameJoyType.EGJT_Ouya, (int)EConsoleKey.ECK_2]    = "2";
        m_sKeyOrder[(int)EGameJoyType.EGJT_Ouya, (int)EConsoleKey.ECK_3]    = "3";
        m_sKeyOrder[(int)EGameJoyType.EGJT_Ouya, (int)EConsoleKey.ECK_4]    = "1";
        m_sKeyOrder[(int)EGameJoyType.EGJT_Ouya, (int)EConsoleKey.ECK_System]        = "6";
        m_sKeyOrder[(int)EGameJoyType.EGJT_Ouya, (int)EConsoleKey.ECK_Start]      = "14";
        m_sKeyOrder[(int)EGameJoyType.EGJT_Ouya, (int)EConsoleKey.ECK_Back]      = "4";
        m_sKeyOrder[(int)EGameJoyType.EGJT_Ouya, (int)EConsoleKey.ECK_Select]     = "5";

        m_sKeyOrder[(int)EGameJoyType.EGJT_XBOX, (int)EConsoleKey.ECK_1]    = "0";
        m_sKeyOrder[(int)EGameJoyType.EGJT_XBOX, (int)EConsoleKey.ECK_2]    = "4";
        m_sKeyOrder[(int)EGameJoyType.EGJT_XBOX, (int)EConsoleKey.ECK_3]    = "1";
        m_sKeyOrder[(int)EGameJoyType.EGJT_XBOX, (int)EConsoleKey.ECK_4]    = "3";
        m_sKeyOrder[(int)EGameJoyType.EGJT_XBOX, (int)EConsoleKey.ECK_System]        = "13";
        m_sKeyOrder[(int)EGameJoyType.EGJT_XBOX, (int)EConsoleKey.ECK_Start]      = "7";
        m_sKeyOrder[(int)EGameJoyType.EGJT_XBOX, (int)EConsoleKey.ECK_Back]      = "6";
        m_sKeyOrder[(int)EGameJoyType.EGJT_XBOX, (int)EConsoleKey.ECK_Select]     = "14";

        m_sKeyOrder[(int)EGameJoyType.EGJT_XBOXSZ1, (int)EConsoleKey.ECK_1]    = "0";
        m_sKeyOrder[(int)EGameJoyType.EGJT_XBOXSZ1, (int)EConsoleKey.ECK_2]    = "4";
        m_sKeyOrder[(int)EGameJoyType.EGJT_XBOXSZ1, (int)EConsoleKey.ECK_3]    = "1";
        m_sKeyOrder[(int)EGameJoyType.EGJT_XBOXSZ1, (int)EConsoleKey.ECK_4]    = "3";
        m_sKeyOrder[(int)EGameJoyType.EGJT_XBOXSZ1, (int)EConsoleKey.ECK_System]        = "6";
        m_sKeyOrder[(int)EGameJoyType.EGJT_XBOXSZ1, (int)EConsoleKey.ECK_Start]      = "11";
        m_sKeyOrder[(int)EGameJoyType.EGJT_XBOXSZ1, (int)EConsoleKey.ECK_Back]      = "13";
        m_sKeyOrder[(int)EGameJoyType.EGJT_XBOXSZ1, (int)EConsoleKey.ECK_Select]     = "14";

        m_sKeyOrder[(int)EGameJoyType.EGJT_XBOXWireless, (int)EConsoleKey.ECK_1]    = "0";
        m_sKeyOrder[(int)EGameJoyType.EGJT_XBOXWireless, (int)EConsoleKey.ECK_2]    = "4";
        m_sKeyOrder[(int)EGameJoyType.EGJT_XBOXWireless, (int)EConsoleKey.ECK_3]    = "1";
        m_sKeyOrder[(int)EGameJoyType.EGJT_XBOXWireless, (int)EConsoleKey.ECK_4]    = "3";
        m_sKeyOrder[(int)EGameJoyType.EGJT_XBOXWireless, (int)EConsoleKey.ECK_System]        = "10";
        m_sKeyOrder[(int)EGameJoyType.EGJT_XBOXWireless, (int)EConsoleKey.ECK_Start]      = "11";
        m_sKeyOrder[(int)EGameJoyType.EGJT_XBOXWireless, (int)EConsoleKey.ECK_Back]      = "12";
        m_sKeyOrder[(int)EGameJoyType.EGJT_XBOXWireless, (int)EConsoleKey.ECK_Select]     = "13";

        m_sKeyOrder[(int)EGameJoyType.EGJT_PS2, (int)EConsoleKey.ECK_1]    = "2";
        m_sKeyOrder[(int)EGameJoyType.EGJT_PS2, (int)EConsoleKey.ECK_2]    = "0";
        m_sKeyOrder[(int)EGameJoyType.EGJT_PS2, (int)EConsoleKey.ECK_3]    = "1";
        m_sKeyOrder[(int)EGameJoyType.EGJT_PS2, (int)EConsoleKey.ECK_4]    = "3";
        m_sKeyOrder[(int)EGameJoyType.EGJT_PS2, (int)EConsoleKey.ECK_System]        = "8";
        m_sKeyOrder[(int)EGameJoyType.EGJT_PS2, (int)EConsoleKey.ECK_Start]      = "11";
        m_sKeyOrder[(int)EGameJoyType.EGJT_PS2, (int)EConsoleKey.ECK_Back]      = "10";
        m_sKeyOrder[(int)EGameJoyType.EGJT_PS2, (int)EConsoleKey.ECK_Select]     = "12";

        m_sKeyOrder[(int)EGameJoyType.EGJT_PS3, (int)EConsoleKey.ECK_1]    = "2";
        m_sKeyOrder[(int)EGameJoyType.EGJT_PS3, (int)EConsoleKey.ECK_2]    = "0";
        m_sKeyOrder[(int)EGameJoyType.EGJT_PS3, (int)EConsoleKey.ECK_3]    = "1";
        m_sKeyOrder[(int)EGameJoyType.EGJT_PS3, (int)EConsoleKey.ECK_4]    = "3";
        m_sKeyOrder[(int)EGameJoyType.EGJT_PS3, (int)EConsoleKey.ECK_System]        = "8";
        m_sKeyOrder[(int)EGameJoyType.EGJT_PS3, (int)EConsoleKey.ECK_Start]      = "11";
        m_sKeyOrder[(int)EGameJoyType.EGJT_PS3, (int)EConsoleKey.ECK_Back]      = "10";
        m_sKeyOrder[(int)EGameJoyType.EGJT_PS3, (int)EConsoleKey.ECK_Select]     = "12";

        m_sKeyOrder[(int)EGameJoyType.EGJT_PSSZ1, (int)EConsoleKey.ECK_1]    = "14";
        m_sKeyOrder[(int)EGameJoyType.EGJT_PSSZ1, (int)EConsoleKey.ECK_2]    = "12";
        m_sKeyOrder[(int)EGameJoyType.EGJT_PSSZ1, (int)EConsoleKey.ECK_3]    = "13";
        m_sKeyOrder[(int)EGameJoyType.EGJT_PSSZ1, (int)EConsoleKey.ECK_4]    = "15";
        m_sKeyOrder[(int)EGameJoyType.EGJT_PSSZ1, (int)EConsoleKey.ECK_System]        = "16";
        m_sKeyOrder[(int)EGameJoyType.EGJT_PSSZ1, (int)EConsoleKey.ECK_Start]      = "3";
        m_sKeyOrder[(int)EGameJoyType.EGJT_PSSZ1, (int)EConsoleKey.ECK_Back]      = "15";
        m_sKeyOrder[(int)EGameJoyType.EGJT_PSSZ1, (int)EConsoleKey.ECK_Select]     = "17";

        m_sKeyOrder[(int)EGameJoyType.EGJT_Blank, (int)EConsoleKey.ECK_1]    = "0";
        m_sKeyOrder[(int)EGameJoyType.EGJT_Blank, (int)EConsoleKey.ECK_2]    = "4";
        m_sKeyOrder[(int)EGameJoyType.EGJT_Blank, (int)EConsoleKey.ECK_3]    = "1";
        m_sKeyOrder[(int)EGameJoyType.EGJT_Blank, (int)EConsoleKey.ECK_4]    = "3";
        m_sKeyOrder[(int)EGameJoyType.EGJT_Blank, (int)EConsoleKey.ECK_System]        = "13";
        m_sKeyOrder[(int)EGameJoyType.EGJT_Blank, (int)EConsoleKey.ECK_Start]      = "7";
        m_sKeyOrder[(int)EGameJoyType.EGJT_Blank, (int)EConsoleKey.ECK_Back]      = "6";
        m_sKeyOrder[(int)EGameJoyType.EGJT_Blank, (int)EConsoleKey.ECK_Select]     = "14";

        m_sKeyOrder[(int)EGameJoyType.EGJT_GameStick, (int)EConsoleKey.ECK_1]    = "0";
        m_sKeyOrder[(int)EGameJoyType.EGJT_GameStick, (int)EConsoleKey.ECK_2]    = "4";
        m_sKeyOrder[(int)EGameJoyType.EGJT_GameStick, (int)EConsoleKey.ECK_3]    = "1";
        m_sKeyOrder[(int)EGameJoyType.EGJT_GameStick, (int)EConsoleKey.ECK_4]    = "3";
        // The empty entries make GetKey return false for these keys on this controller type.
        m_sKeyOrder[(int)EGameJoyType.EGJT_GameStick, (int)EConsoleKey.ECK_System]        = string.Empty;
        m_sKeyOrder[(int)EGameJoyType.EGJT_GameStick, (int)EConsoleKey.ECK_Start]      = "11";
        m_sKeyOrder[(int)EGameJoyType.EGJT_GameStick, (int)EConsoleKey.ECK_Back]      = string.Empty;
        m_sKeyOrder[(int)EGameJoyType.EGJT_GameStick, (int)EConsoleKey.ECK_Select]     = string.Empty;
        // Runs last so m_eJoyType exists before any GetAxis, GetDPad, GetLTRT or GetKey call.
        RefreshJoy();

    }

    /// <summary>
    /// Runs once per frame: refresh tilt, reset steering, handle Escape, then tilt steering and
    /// touches, then clamp.
    /// </summary>
    public void OnTick(float fDeltaTime){

        // Read here as well as in CheckGravity, so m_v3Gravity is current even when tilt steering
        // is off.
        m_v3Gravity = new Vector3( Input.acceleration.y, -Input.acceleration.x, Input.acceleration.z);
        // Cleared before the touch and tilt handlers so that steering stops as soon as no input
        // sets it this frame.
        m_v2ArrawAxe = new Vector2(0,0);
        // Outside play and pause the tilt zero keeps drifting toward how the device is being held,
        // so a new round starts near level.
        if(null  != StaticInfo.m_pNGUI && StaticInfo.m_pGame.GetState() != EGameState.EGS_Gaming && StaticInfo.m_pGame.GetState() != EGameState.EGS_Pause){
            SlowCalibrate();
        }
        bool Dealed = false;
        // Escape is forwarded to the menu's back action before touches are handled; Dealed stays
        // false, so touch handling still runs.
        if(Input.GetKeyDown("escape")){
            ScaleFormMainMenu.GetMenu().BackPressed();
        }
        
        if(!Dealed){
            // Tilt steers only in mode 0; in mode 1 ProcessTouchDown and ProcessTouchMove set the
            // steering from the on-screen joystick instead.
            if(ODataManager.m_iUseJoyStick == 0){
                CheckGravity();
            }
            CheckInputTouch();
        }
        
		// Joystick output is at most 1 per component, so this clamp mainly bounds strong tilt.
		m_v2ArrawAxe.x = Mathf.Clamp(m_v2ArrawAxe.x, -3, 3  );
        m_v2ArrawAxe.y = Mathf.Clamp(m_v2ArrawAxe.y, -3, 3  );
    }

    /// <summary>
    /// Steering comes from the cross product of the current tilt and the reference, which is zero
    /// when the two are parallel. Example with rate 1: a cross x of 0.045 gives arrow x = −0.045 ×
    /// (−1) ... and after the divide by 0.09 the result is ±0.5, with the sign fixed by the two
    /// negations below.
    /// </summary>
    public void CheckGravity(){
        m_v3Gravity = new Vector3( Input.acceleration.y, -Input.acceleration.x, Input.acceleration.z);
        // Negating Cross(g, std) gives Cross(std, g), so the sign flips if the argument order is
        // swapped.
        Vector3 ResultCross = Vector3.Cross( m_v3Gravity, m_vStandardGravity)*(-1) ;
        // The x divisor (0.09) is larger than the y divisor (0.06), so the same cross component
        // steers y 1.5 times as strongly as x.
        m_v2ArrawAxe.x = -ResultCross.x / (0.09f * m_fSensitivityRate);
        m_v2ArrawAxe.y = -ResultCross.y / (0.06f * m_fSensitivityRate);
    }

    /// <summary>
    /// Clamps the value, stores it in both this object and ODataManager, then picks one of two
    /// linear curves for the rate.
    /// </summary>
    public void SetSensivity(float fSensitivity){
        fSensitivity = Mathf.Clamp(fSensitivity, 0.001f, 0.999f);
        m_fSensitivity = fSensitivity;
        ODataManager.m_fGravitySensitive = fSensitivity;
        // The two curves meet at 0.6 (2.8 − 1.8 = 2.2 − 1.2 = 1.0). Examples: 0.3 gives 1.9, 0.8
        // gives 0.6, 0.999 gives about 0.2, and 0.001 gives about 2.8.
        if(m_fSensitivity > 0.6f)
            m_fSensitivityRate = 2.2f - fSensitivity*2;
        else
            m_fSensitivityRate = 2.8f - fSensitivity*3;
    }

    /// <summary>
    /// Takes the current reading as the new zero and stores it in ODataManager, which Initail reads
    /// back on the next start.
    /// </summary>
    public void Calibrate(){
        m_vStandardGravity = new Vector3( Input.acceleration.y, -Input.acceleration.x, Input.acceleration.z);
        ODataManager.m_fGravityZeroX = m_vStandardGravity.x;
        ODataManager.m_fGravityZeroY = m_vStandardGravity.y;
        ODataManager.m_fGravityZeroZ = m_vStandardGravity.z;
    }

    /// <summary>
    /// Exponential moving average: each call keeps 90% of the old reference, so after 10 calls the
    /// old value's weight is 0.9^10 ≈ 0.35, and after 22 calls it is about 0.1.
    /// </summary>
    public void SlowCalibrate(){
        m_vStandardGravity = m_vStandardGravity * 0.9f + new Vector3( Input.acceleration.y, -Input.acceleration.x, Input.acceleration.z) * 0.1f;
    }
    /// <summary>
    /// Per-touch state: the finger's screen position at down and at last sight, and what the touch
    /// is being used for (joystick or dash candidate).
    /// </summary>
    public class STouchTracker{
        public int m_iTrackerIndex = 0;
        /// <summary>
        /// An invalid ID marks the tracker as free; MouseDown looks for exactly this value.
        /// </summary>
        public int m_iFingerID = (int)ETouchConst.__kInvalidFingerID;
        public Vector3 m_vDownPos = new Vector3(0.0f, 0.0f, 0.0f);
        /// <summary>
        /// z = −1000 keeps a free tracker out of FindTrackerWithPos: touch points have z = 0, so
        /// the squared distance is at least 1,000,000, which is beyond the search radius on screens
        /// narrower than about 6,667 px (3,333 px on small devices).
        /// </summary>
        public Vector3 m_vLastPos = new Vector3(0.0f, 0.0f, -1000.0f);
        /// <summary>
        /// Set from Time.time when MouseDown claims the tracker.
        /// </summary>
        public float m_fMouseDownTime = 0.0f;
        public bool m_bJoystick = false;
        public bool m_bUseAsDash = false;
        public bool m_bUseAsLaunch = false;
		public int m_iLauncherBombIndex = -1;
        /// <summary>
        /// Cleared at the start of CheckInputTouch; any tracker still false after that frame's
        /// touches are processed is freed.
        /// </summary>
        public bool m_bDealedInFrame = false;
        /// <summary>
        /// Returns the tracker to the free state; it clears the shared joystick flag through
        /// StaticInfo.m_pInput when this tracker owned the joystick.
        /// </summary>
        public void Free(){
            if(m_bJoystick){
                StaticInfo.m_pInput.m_bHasJoyStickTouch = false;
            }
            m_vDownPos = new Vector3(0.0f, 0.0f, 0.0f);
            m_vLastPos = new Vector3(0.0f, 0.0f, -1000.0f);
            m_fMouseDownTime = 0.0f;
            m_iFingerID = (int)ETouchConst.__kInvalidFingerID;
            m_bJoystick = false;
            m_bUseAsDash = false;
            m_bUseAsLaunch = false;
        }
    }
    /// <summary>
    /// Returns the index of the tracker whose last position is nearest vPos inside the search
    /// radius, or −1 if none is. Each hit shrinks the radius, so the closest tracker wins.
    /// </summary>
    protected int FindTrackerWithPos(Vector3 vPos){
        // Radius is a share of the last screen width, e.g. 1280 × 0.15 = 192 px; it is squared
        // below so it can be compared with sqrMagnitude without a square root.
        float SearchRadius = StaticInfo.m_pCanvas.m_fLastScreenWidth * ( ODataManager.m_bIsSmallDevice? 0.3f: 0.15f);
        SearchRadius *= SearchRadius;
        int FoundTracker = -1;
		foreach (STouchTracker tracker in m_TouchTrackers) {
			float Distance = (tracker.m_vLastPos - vPos).sqrMagnitude;
			if (Distance < SearchRadius) {
				SearchRadius = Distance;
				FoundTracker = tracker.m_iTrackerIndex;
			}
		}
		return FoundTracker;
	}
    /// <summary>
    /// Returns the first tracker with this finger ID, or −1; MouseDown calls it with the invalid ID
    /// to find a free slot.
    /// </summary>
    protected int FindTrackerWithFingerID(int iFingID){
		foreach (STouchTracker tracker in m_TouchTrackers) {
			if (iFingID == tracker.m_iFingerID) {
				return tracker.m_iTrackerIndex;
			}
		}
		return -1;
	}
    /// <summary>
    /// Claims a free tracker for a new touch and passes the touch to ProcessTouchDown.
    /// </summary>
    protected void MouseDown(int iFingerID, Vector3 vDownPos){
        int trackerIndex = FindTrackerWithPos(vDownPos);
        // A down event close to a tracked finger is taken as that finger and ignored.
        if (trackerIndex != -1) { return; }
        trackerIndex = FindTrackerWithFingerID((int)ETouchConst.__kInvalidFingerID);
        // When all four trackers are busy, the new touch is dropped.
        if (trackerIndex == -1) { return; }
        if(m_TouchTrackers[trackerIndex].m_bJoystick || m_TouchTrackers[trackerIndex].m_bUseAsDash){ return ; }
        m_TouchTrackers[trackerIndex].m_iFingerID = iFingerID;
        m_TouchTrackers[trackerIndex].m_fMouseDownTime = Time.time;
        m_TouchTrackers[trackerIndex].m_vDownPos = vDownPos;
        m_TouchTrackers[trackerIndex].m_vLastPos = vDownPos;
        // Marks the tracker so the end-of-frame sweep in CheckInputTouch does not free it.
        m_TouchTrackers[trackerIndex].m_bDealedInFrame = true;
        ProcessTouchDown(trackerIndex, vDownPos);
    }
    /// <summary>
    /// The tracker is picked by nearest last position inside the search radius, not by finger ID.
    /// </summary>
    protected void MouseMove(int iFingerID, Vector3 vDownPos){
        int trackerIndex = FindTrackerWithPos(vDownPos);
        if (trackerIndex == -1) { return; }
        ProcessTouchMove(trackerIndex, vDownPos);
        // The next frame searches from this point, so a finger that jumps farther than the search
        // radius in one frame finds no tracker; its tracker is then freed by the sweep, and its
        // later Moved events are ignored.
        m_TouchTrackers[trackerIndex].m_vLastPos = vDownPos;
        m_TouchTrackers[trackerIndex].m_bDealedInFrame = true;
    }
    /// <summary>
    /// ProcessTouchUp runs before Free so it can still see whether this tracker owned the joystick.
    /// </summary>
    protected void MouseUp(int iFingerID, Vector3 vDownPos) {
        int trackerIndex = FindTrackerWithPos(vDownPos);
        if (trackerIndex == -1) { return; }
        ProcessTouchUp(trackerIndex, vDownPos);
        m_TouchTrackers[trackerIndex].m_vLastPos = vDownPos;		
        m_TouchTrackers[trackerIndex].m_bDealedInFrame = true;
		m_TouchTrackers[trackerIndex].Free();
	}
    /// <summary>
    /// Clears the per-frame marks, replays mouse and touch events through the three handlers, then
    /// frees every tracker that no event touched this frame.
    /// </summary>
    protected void CheckInputTouch(){
		foreach (STouchTracker tracker in m_TouchTrackers) {
			tracker.m_bDealedInFrame = false;
		}
		// Mouse button 0 goes through the same down, move and up path as a finger.
		if (CHECK_MOUSE) {
			if (Input.GetMouseButtonDown(0)) 
                this.MouseDown((int)ETouchConst.__kMouseFingerID, Input.mousePosition);
			if (Input.GetMouseButton(0)) 
                this.MouseMove((int)ETouchConst.__kMouseFingerID, Input.mousePosition);
			if (Input.GetMouseButtonUp(0)) 
                this.MouseUp((int)ETouchConst.__kMouseFingerID, Input.mousePosition);
		}
        foreach (Touch touch in Input.touches) {
            Vector3 aPos = new Vector3 (touch.position.x, touch.position.y, 0.0f);
            // Stationary counts as a move, so a joystick held still keeps setting the steering
            // after OnTick has cleared it.
            if (touch.phase == TouchPhase.Began)
                MouseDown(touch.fingerId, aPos);
            else if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
                MouseMove(touch.fingerId, aPos);
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                MouseUp(touch.fingerId, aPos);
		}
		// Frees trackers whose finger was not reported this frame, for example when a touch
		// disappears without an Ended or Canceled phase.
		foreach (STouchTracker tracker in m_TouchTrackers) {
			if (tracker.m_bDealedInFrame == false) { tracker.Free(); }
		}
    }

    /// <summary>
    /// Frees every tracker, which also clears the joystick flag if a tracker held it.
    /// </summary>
    public void ClearTouches(){
        foreach(STouchTracker tracker in m_TouchTrackers){
            tracker.Free();
        }
    }
    /// <summary>
    /// Decides what a new touch does: in joystick mode it can become the joystick, otherwise it can
    /// press an on-screen button, and a touch that does not take the joystick becomes a dash
    /// candidate.
    /// </summary>
    public void ProcessTouchDown(int iTracker, Vector3 vPos){
        
        bool TouchDealed = false;
        Vector3 ScreenPos = GetScreenPos(vPos) ;
        // Only one joystick touch at a time, only in mode 1, and only left of 80% of the canvas
        // width, which leaves the right edge free for buttons and dashes.
        if(!m_bHasJoyStickTouch && 
            ODataManager.m_iUseJoyStick == 1 && ScreenPos.x < OCanvasManger.m_fWidth * 0.80f   
            && !m_TouchTrackers[iTracker].m_bUseAsDash ){
            m_TouchTrackers[iTracker].m_bJoystick = true;
            m_TouchTrackers[iTracker].m_bUseAsDash = false;
            m_bHasJoyStickTouch = true;
            m_vJoyStickAnche = ScreenPos;
            m_vJoyStickMid = ScreenPos;
            // Example with a 1000 × 600 canvas: a touch at (600, 300) anchors at x = 400, the 0.4
            // limit; the stick point at 600 is 200 away, so it is pulled back to 500 below, and
            // the steering x becomes 100 / 100 = 1.
            m_vJoyStickAnche.x = Mathf.Clamp(m_vJoyStickAnche.x, 0.1f * OCanvasManger.m_fWidth, 0.4f*OCanvasManger.m_fWidth);
            m_vJoyStickAnche.y = Mathf.Clamp(m_vJoyStickAnche.y, 0.1f * OCanvasManger.m_fHeight, 0.9f*OCanvasManger.m_fHeight);
            // Joystick radius in canvas units, e.g. 0.1 × 1000 = 100.
            float Radius = m_fJoystickWidth * OCanvasManger.m_fWidth;
            // Keeps the stick point on the circle when the clamped anchor moved away from the
            // touch, so each steering component stays within ±1.
            if ((m_vJoyStickMid - m_vJoyStickAnche).sqrMagnitude > Radius * Radius)
                m_vJoyStickMid = m_vJoyStickAnche + (m_vJoyStickMid - m_vJoyStickAnche).normalized * Radius;

            // Steering is written only while playing or in EGS_BeforeQuit and once the player's
            // m_bGoGoGo is set; otherwise OnTick's zero stands.
            if(StaticInfo.m_pGame.GetState() == EGameState.EGS_Gaming || StaticInfo.m_pGame.GetState() == EGameState.EGS_BeforeQuit){
                if(null != StaticInfo.m_pGame.m_pPlayer && StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo )
                    m_v2ArrawAxe = new Vector2(m_vJoyStickMid.x - m_vJoyStickAnche.x, -m_vJoyStickMid.y + m_vJoyStickAnche.y ) / Radius;
            }
            TouchDealed = true;
            return;
        }
        
        // Buttons are hit-tested only while playing with no resume countdown, with areas
        // registered and the player going, and not when m_bNativeDeul is set.
        if (StaticInfo.m_pGame.GetState() == EGameState.EGS_Gaming && StaticInfo.m_pGame.m_fWaitForResume <= 0f 
        	&& m_pGameButtonAreas != null && m_pGameButtonAreas.Length>0  && !TouchDealed 
            && !m_TouchTrackers[iTracker].m_bJoystick && null != StaticInfo.m_pGame.m_pPlayer 
            && StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo && !StaticInfo.m_pGame.m_bNativeDeul ){
            // The first area containing the point wins, so where areas overlap, the earlier
            // registered one takes precedence.
            for(int i=0;i<m_pGameButtonAreas.Length; ++i){
                if(m_pGameButtonAreas[i].Contains( ScreenPos )){
                    PressGameButton(m_pGameButtonNames[i]);
                    break;
                }
            }
        }
        
        // A touch that also pressed a button still reaches this point and becomes a dash
        // candidate.
        if(!TouchDealed && !m_TouchTrackers[iTracker].m_bJoystick){
            m_TouchTrackers[iTracker].m_bUseAsDash = true;
            // Stores the down position again in canvas coordinates, replacing the raw screen value
            // set by MouseDown, so that ProcessTouchMove compares like with like.
            m_TouchTrackers[iTracker].m_vDownPos = GetScreenPos(vPos);
        }
    }
    /// <summary>
    /// Moves the joystick for the joystick tracker, or fires a dash once a candidate touch has
    /// travelled far enough.
    /// </summary>
    public void ProcessTouchMove(int iTracker, Vector3 vPos){
        Vector3 ScreenPos = GetScreenPos(vPos);
        // Same radius limit and state gating as on touch down; the anchor stays fixed while the
        // stick point follows the finger.
        if(m_TouchTrackers[iTracker].m_bJoystick && ODataManager.m_iUseJoyStick == 1 && !m_TouchTrackers[iTracker].m_bUseAsDash){
            m_vJoyStickMid =ScreenPos;
            float Radius = m_fJoystickWidth * OCanvasManger.m_fWidth;
            if ((m_vJoyStickMid - m_vJoyStickAnche).sqrMagnitude > Radius * Radius)
                m_vJoyStickMid = m_vJoyStickAnche + (m_vJoyStickMid - m_vJoyStickAnche).normalized * Radius;

            if(StaticInfo.m_pGame.GetState() == EGameState.EGS_Gaming || StaticInfo.m_pGame.GetState() == EGameState.EGS_BeforeQuit){
                if(null != StaticInfo.m_pGame.m_pPlayer && StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo )
                    m_v2ArrawAxe = new Vector2(m_vJoyStickMid.x - m_vJoyStickAnche.x, -m_vJoyStickMid.y + m_vJoyStickAnche.y ) / Radius;
            }
        }
        //dash here.
        if(m_TouchTrackers[iTracker].m_bUseAsDash && !m_TouchTrackers[iTracker].m_bJoystick){
            // The difference runs from the current point to the down point. Example: a rightward
            // swipe from (100, 500) to (200, 500) gives (−100, 0), which normalizes to (−1, 0) and
            // becomes (1, 0) once x is negated; an upward swipe gives y = +1, because canvas y
            // grows downward.
            Vector3 v3Dif = m_TouchTrackers[iTracker].m_vDownPos - GetScreenPos(vPos);
            // The threshold is 5% of the canvas width, e.g. 50 units on a 1000-wide canvas,
            // compared squared (2,500).
            if(v3Dif.sqrMagnitude >  OCanvasManger.m_fWidth * 0.05f* OCanvasManger.m_fWidth * 0.05f){
                m_v2DashAxe = v3Dif.normalized;
                m_v2DashAxe.x *= -1;
                // Clearing the flag limits each touch to one dash.
                m_TouchTrackers[iTracker].m_bUseAsDash = false;
            }
        }
    }

    /// <summary>
    /// Releases the joystick claim; the tracker itself is reset by MouseUp's Free right after.
    /// </summary>
    public void ProcessTouchUp(int iTracker, Vector3 vPos){
        if(m_TouchTrackers[iTracker].m_bJoystick){
            m_bHasJoyStickTouch = false;
        }
    }

    /// <summary>
    /// Converts Unity screen coordinates (origin bottom-left) to canvas units (origin top-left).
    /// Example: screen height 720, left 40, top 0, draw rate 2 — a point at (200, 700) becomes
    /// (200, 20), then (160, 20), then (80, 10).
    /// </summary>
    public Vector3 GetScreenPos(Vector3 vRealDownPos){
        Vector3 vPos = new Vector3(vRealDownPos.x , StaticInfo.m_pCanvas.m_fLastScreenHeight - vRealDownPos.y , 0);
        vPos = vPos - new Vector3( StaticInfo.m_pCanvas.m_fLeft ,  StaticInfo.m_pCanvas.m_fTop, 0);
        return new Vector3 (vPos.x / StaticInfo.m_pCanvas.m_fDrawRateX, vPos.y / StaticInfo.m_pCanvas.m_fDrawRateY, 0);
    }

    /// <summary>
    /// Parses "name,x,y,w,h" entries separated by ';' into the button name and area arrays.
    /// </summary>
    public void RegisterGameButtons(string sRegisterName){
        System.Collections.Generic.List<Rect> AreaList = new System.Collections.Generic.List<Rect>();
        System.Collections.Generic.List<string> NameList = new System.Collections.Generic.List<string>();
        char[] sSeperate = new char[1];
        sSeperate[0] = ';';
        char[] sSeperate2 = new char[1];
        sSeperate2[0] = ',';
        string[] sAreaInputs = sRegisterName.Split(sSeperate);
        foreach(string sInput in sAreaInputs ){
            string[] sItems = sInput.Split(sSeperate2);
            // Entries without exactly five fields are skipped.
            if(sItems.Length != 5){
                continue;
            }
            Rect BtnArea = GetRegisterButtonArea(sItems);
            // An area is kept only if all four numbers are positive, so an area at x = 0 or y = 0
            // is dropped. Example: "s0,10,20,30,40;pauseBtn,0,5,5,5" keeps only s0.
            if(BtnArea.x > 0 && BtnArea.y > 0 && BtnArea.width > 0 && BtnArea.height > 0){
                NameList.Add(sItems[0]);
                AreaList.Add(BtnArea);
            }
        }
        // Replaces any areas registered before; an empty or fully invalid string leaves zero
        // areas, and ProcessTouchDown then skips hit-testing.
        m_pGameButtonNames = NameList.ToArray();
        m_pGameButtonAreas = AreaList.ToArray();
    }
    
    /// <summary>
    /// Stores both arrays as given; they must pair by index as in RegisterGameButtons.
    /// </summary>
    public void RegisterGameButtonsInner(Rect[] sPos, string[] sName){
        m_pGameButtonNames = sName;
        m_pGameButtonAreas = sPos;
    }
    /// <summary>
    /// Builds a rect from fields 1 to 4; field 0 is the name.
    /// </summary>
    protected Rect  GetRegisterButtonArea(string[] sArray){
        float tmpParam1 = -1;
        float tmpParam2 = -1;
        float tmpParam3 = -1;
        float tmpParam4 = -1;
        // TryParse uses the current culture and writes 0 on failure, replacing the −1 start value,
        // so an unparsable field yields 0 and the area is then rejected by the positivity check.
        float.TryParse(sArray[1], out tmpParam1);
        float.TryParse(sArray[2], out tmpParam2);
        float.TryParse(sArray[3], out tmpParam3);
        float.TryParse(sArray[4], out tmpParam4);
        return new Rect(tmpParam1, tmpParam2, tmpParam3, tmpParam4);
    }
	
    /// <summary>
    /// Always sends the raw name to the menu, then also sends the EGameButton when the name is in
    /// m_pGameButtons.
    /// </summary>
    protected void PressGameButton(string sButtonName)
    {
        ScaleFormMainMenu.GetMenu().GamePressButton(sButtonName);
        if(null != m_pGameButtons && m_pGameButtons.ContainsKey(sButtonName))
        {
            EGameButton eButton = (EGameButton)((int) m_pGameButtons[sButtonName]);
            ScaleFormMainMenu.GetMenu().GamePressButtonIdentified(eButton);
        }
    }

    /// <summary>
    /// Rebuilds m_eJoyType from the names of the joysticks connected now, one entry per name.
    /// </summary>
    public void RefreshJoy(){
        m_fRefreshJoystickTypeTime = 0;
        System.Collections.Generic.List<EGameJoyType> sTypeList = new System.Collections.Generic.List<EGameJoyType>();
        
        
        // List position i becomes player i + 1 in the getters, so the order of the returned names
        // decides which controller is which player.
        foreach(string sJoyName in Input.GetJoystickNames()){
            // Exact matches compare the upper-cased name.
            string CheckName = sJoyName.ToUpper();
            switch(CheckName){
            case "BLUETOOTH JOYSTICK":
            case "OUYA GAME CONTROLLER":
                sTypeList.Add(EGameJoyType.EGJT_Ouya);
                break;
            case "B":
                sTypeList.Add(EGameJoyType.EGJT_PS2);
                break;
            case "MOTIONINJOY VIRTUAL GAME CONTROLLER":
                sTypeList.Add(EGameJoyType.EGJT_PS3);
                break;
            case "PLAYSTATION(R)3 CONTROLLER":
                sTypeList.Add(EGameJoyType.EGJT_PSSZ1);
                break;
            case "XBOX 360 WIRELESS RECEIVER":
                sTypeList.Add(EGameJoyType.EGJT_XBOXWireless);
                break;
            case "CONTROLLER (AFTERGLOW GAMEPAD FOR XBOX 360)":
            case "CONTROLLER (ROCK CANDY GAMEPAD FOR XBOX 360)":
            case "CONTROLLER (XBOX 360 WIRELESS RECEIVER FOR WINDOWS)":
            case "MICROSOFT X-BOX 360 PAD":
            case "CONTROLLER (XBOX 360 FOR WINDOWS)":
            case "CONTROLLER (XBOX360 GAMEPAD)":
            case "XBOX 360 FOR WINDOWS (CONTROLLER)":
            case "MICROSOFT WIRELESS 360 CONTROLLER":
                sTypeList.Add(EGameJoyType.EGJT_XBOX);
                break;
            case "GENERIC X-BOX PAD":
                sTypeList.Add(EGameJoyType.EGJT_XBOXSZ1);
                break;
            case "BROADCOM BLUETOOTH HID":
            case "MOGA PRO HID":
                sTypeList.Add(EGameJoyType.EGJT_HID);
                break;
            // An empty name gets its own type, EGJT_Blank, with its own table rows.
            case "":
                sTypeList.Add(EGameJoyType.EGJT_Blank);
                break;
            case "GAMESTICK CONTROLLER 1":
            case "GAMESTICK CONTROLLER 2":
                sTypeList.Add(EGameJoyType.EGJT_GameStick);
                break;
            // The substring checks that follow run on the name as reported, not upper-cased, and
            // the first check that matches decides the type.
            default:
                if(sJoyName.Contains("360") || sJoyName.Contains("XBOX") || sJoyName.Contains("X-BOX")){
                    Debug.Log("----------------OuYa==========Not regnize but try XBOX 360:" + sJoyName);
                    sTypeList.Add(EGameJoyType.EGJT_XBOX);
                }else if(sJoyName.Contains("PS") || sJoyName.Contains("PLAYSTATION")){
                    Debug.Log("----------------OuYa==========Not regnize but try PS:" + sJoyName);
                    if(sJoyName.Contains("2"))
                        sTypeList.Add(EGameJoyType.EGJT_PS2);
                    else
                        sTypeList.Add(EGameJoyType.EGJT_PS3);
                }else if(sJoyName.Contains("GAMESTICK")){
                    sTypeList.Add(EGameJoyType.EGJT_GameStick);
                }else{
                    Debug.Log("----------------OuYa==========Not regnize:" + sJoyName);
                    // EGJT_Max keeps the player's slot while making every getter return 0 or false
                    // for it.
                    sTypeList.Add(EGameJoyType.EGJT_Max);
                }
                break;
            }
        }
        m_eJoyType = sTypeList.ToArray();
    }

    /// <summary>
    /// Reads one stick axis for a 1-based player. D-pad and shoulder axes always return 0 here,
    /// triggers are read as buttons, and everything else is read as a named input axis.
    /// </summary>
    public float GetAxis(int iPlayer, EJoyStickAxis eAxis){
        // Players 1 to m_eJoyType.Length are valid; e.g. with two controllers connected, player 3
        // returns 0.
        if(iPlayer > m_eJoyType.Length || iPlayer < 1 || eAxis ==  EJoyStickAxis.EJSA_DPU || eAxis ==  EJoyStickAxis.EJSA_DPD || eAxis ==  EJoyStickAxis.EJSA_DPL 
            || eAxis ==  EJoyStickAxis.EJSA_DPR || eAxis ==  EJoyStickAxis.EJSA_L1  || eAxis ==  EJoyStickAxis.EJSA_R1  || eAxis ==  EJoyStickAxis.EJSA_Max){return 0;}
        
        EGameJoyType eJoyType= (EGameJoyType)m_eJoyType[iPlayer-1];
        // Also guards the table lookup, since EGJT_Max is one past the last table row.
        if(eJoyType == EGameJoyType.EGJT_Max){return 0;}
        float fResult = 0;
        string sAxis = m_sStickOrder[(int)eJoyType, (int)eAxis];
        // Triggers are checked before the axis code, so their table entries are used as button
        // numbers, never as axis names.
        if(eAxis == EJoyStickAxis.EJSA_LT || eAxis == EJoyStickAxis.EJSA_RT ){
            fResult = GetLTRT(iPlayer, eAxis);
        }else if(!string.IsNullOrEmpty(sAxis)){
            // Example: player 2 with code "3" reads the axis "j23", which has to be defined in the
            // project's input settings; the invariant culture keeps the player number in plain
            // digits.
            string axisName = "j" + iPlayer.ToString(CultureInfo.InvariantCulture) + sAxis;
            fResult = Input.GetAxis(axisName);
        }else if(eAxis == EJoyStickAxis.EJSA_MX || eAxis == EJoyStickAxis.EJSA_MY){
            fResult = GetDPad(iPlayer, eAxis);
        }
        return fResult;
    }

    /// <summary>
    /// Builds a −1/0/+1 value from two D-pad buttons: left and right for MX, up and down for MY,
    /// with up giving −1.
    /// </summary>
    public float GetDPad(int iPlayer, EJoyStickAxis eAxis){
        if(iPlayer > m_eJoyType.Length || iPlayer < 1 || (eAxis != EJoyStickAxis.EJSA_MX && eAxis != EJoyStickAxis.EJSA_MY) ){return 0;}
        EGameJoyType eJoyType= (EGameJoyType)m_eJoyType[iPlayer-1];
        if(eJoyType == EGameJoyType.EGJT_Max){return 0;}
        string sJoyLeft = string.Empty;
        string sJoyRight = string.Empty;
        if(eAxis == EJoyStickAxis.EJSA_MX){
            sJoyLeft = m_sStickOrder[(int)eJoyType, (int)EJoyStickAxis.EJSA_DPL];
            sJoyRight = m_sStickOrder[(int)eJoyType, (int)EJoyStickAxis.EJSA_DPR];
        }else{
            sJoyLeft = m_sStickOrder[(int)eJoyType, (int)EJoyStickAxis.EJSA_DPU];
            sJoyRight = m_sStickOrder[(int)eJoyType, (int)EJoyStickAxis.EJSA_DPD];
        }
        // The value is 0 unless both buttons of the pair are mapped.
        if(string.IsNullOrEmpty(sJoyLeft) || string.IsNullOrEmpty(sJoyRight) ) {return 0;}
        // Example: player 1 with button "10" gives "Joystick1Button10", which is parsed by name as
        // an EKeyCodeMapping and cast to KeyCode.
        sJoyLeft = string.Format("Joystick{0}Button{1}", iPlayer, sJoyLeft);
        sJoyRight = string.Format("Joystick{0}Button{1}", iPlayer, sJoyRight);
        // Enum.Parse throws ArgumentException when no member has this name.
        EKeyCodeMapping eLeft = (EKeyCodeMapping)System.Enum.Parse(typeof(EKeyCodeMapping), sJoyLeft);
        EKeyCodeMapping eRight = (EKeyCodeMapping)System.Enum.Parse(typeof(EKeyCodeMapping), sJoyRight);
        // Both buttons held cancel out to 0.
        return (Input.GetKey((KeyCode)eLeft) ? -1 : 0)+ (Input.GetKey((KeyCode)eRight) ? 1 : 0);
    }

    /// <summary>
    /// Reads a trigger as a digital button: 1 when held, 0 when not held or not mapped.
    /// </summary>
    public float GetLTRT(int iPlayer, EJoyStickAxis eAxis){
        if(iPlayer > m_eJoyType.Length || iPlayer < 1 || (eAxis != EJoyStickAxis.EJSA_LT && eAxis != EJoyStickAxis.EJSA_RT) ){return 0;}
        EGameJoyType eJoyType= (EGameJoyType)m_eJoyType[iPlayer-1];
        if(eJoyType == EGameJoyType.EGJT_Max){return 0;}
        string sJoyOrder = string.Empty;
        if(eAxis == EJoyStickAxis.EJSA_LT){
            sJoyOrder = m_sStickOrder[(int)eJoyType, (int)EJoyStickAxis.EJSA_LT];
        }else{
            sJoyOrder = m_sStickOrder[(int)eJoyType, (int)EJoyStickAxis.EJSA_RT];
        }
        if(string.IsNullOrEmpty(sJoyOrder)){return 0;}
        sJoyOrder = string.Format("Joystick{0}Button{1}", iPlayer, sJoyOrder);
        EKeyCodeMapping eOrder = (EKeyCodeMapping)System.Enum.Parse(typeof(EKeyCodeMapping), sJoyOrder);
        
        return (Input.GetKey((KeyCode)eOrder) ? 1 : 0);
    }

    /// <summary>
    /// Reads a console key for a 1-based player through m_sKeyOrder; bJustDown chooses
    /// press-this-frame over held.
    /// </summary>
    public bool GetKey(int iPlayer, EConsoleKey eKey, bool bJustDown){
        if(iPlayer > m_eJoyType.Length || iPlayer < 1 || eKey == EConsoleKey.ECK_Max){return false;}
        EGameJoyType eJoyType= (EGameJoyType)m_eJoyType[iPlayer-1];
        if(eJoyType == EGameJoyType.EGJT_Max){return false;}
        string sKeyForJoy = m_sKeyOrder[(int)eJoyType, (int)eKey];
        if(string.IsNullOrEmpty(sKeyForJoy)){return false;}
        sKeyForJoy = string.Format("Joystick{0}Button{1}", iPlayer, sKeyForJoy);
        EKeyCodeMapping eKeyCode = (EKeyCodeMapping)System.Enum.Parse(typeof(EKeyCodeMapping), sKeyForJoy);
        // GetKeyDown is true only on the frame the button goes down.
        if(bJustDown){
            return Input.GetKeyDown((KeyCode)eKeyCode);
        }
        return Input.GetKey((KeyCode)eKeyCode);
    }

    /// <summary>
    /// Calls RefreshJoy first, so controllers connected since Initail are counted.
    /// </summary>
    public bool Has2P(){
        RefreshJoy();
        if(m_eJoyType.Length < 2){ return false;}
        // Both of the first two slots must be recognized types, not merely present.
        if(m_eJoyType[0] == EGameJoyType.EGJT_Max || m_eJoyType[1] == EGameJoyType.EGJT_Max ){return false;}
        return true;
    }
    /// <summary>
    /// Four tracker slots; the two sentinel finger IDs are negative so they stay apart from each
    /// other and from the IDs in Unity touch events.
    /// </summary>
    public enum ETouchConst { __kMostSupportTouch = 4, __kInvalidFingerID = -100, __kMouseFingerID = -99, };
}
