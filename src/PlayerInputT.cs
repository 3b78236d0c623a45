/*
 * Reads keyboard and mouse each frame into the UserInput fields that PlayerControllerT consumes.
 * Buttons go through MyButton for edge and hold detection. The four movement keys become target
 * axes that SmoothDamp eases toward, then are mapped to a circular magnitude. The sprint key
 * doubles as duck on press and starts a sprint when held 1.15 seconds; the sprint ends after 5
 * seconds or when movement falls below 0.2.
 */
using UnityEngine;

public class PlayerInputT : UserInput
{
    [Header("----- 按键设置 -----")]
    public string keyUp = "w";
    public string keyDown = "s";
    public string keyLeft = "a";
    public string keyRight = "d";
    public string keyJog = "left ctrl";
    public string keyJump = "space";
    public string keySprint = "left shift";
    public int mouseR = 1;
    public int mouseM = 2;
    /// <summary>
    /// Mouse button numbers; mouseL defaults to 0.
    /// </summary>
    public int mouseL;
    [Header("----- 鼠标灵敏度 -----")]
    public float mouseSensitivityX = 1f;
    public float mouseSensitivityY = 1f;
    private MyButton buttonJog = new MyButton();
    private MyButton buttonJump = new MyButton();
    private MyButton buttonSprint = new MyButton();
    private MyButton buttonML = new MyButton();
    private MyButton buttonMR = new MyButton();
    private MyButton buttonMM = new MyButton();
    /// <summary>
    /// Seconds the current sprint has lasted.
    /// </summary>
    private float timer;

    private void Awake()
    {
        UpdateKeyName();
    }

    /// <summary>
    /// A binding saved in PlayerPrefs under a settings field's name replaces the current one only
    /// when its key exists. attack and defense hold mouse labels, which become button numbers.
    /// </summary>
    public void UpdateKeyName()
    {
        if (PlayerPrefs.HasKey("up")) keyUp = PlayerPrefs.GetString("up");
        if (PlayerPrefs.HasKey("down")) keyDown = PlayerPrefs.GetString("down");
        if (PlayerPrefs.HasKey("left")) keyLeft = PlayerPrefs.GetString("left");
        if (PlayerPrefs.HasKey("right")) keyRight = PlayerPrefs.GetString("right");
        if (PlayerPrefs.HasKey("jog")) keyJog = PlayerPrefs.GetString("jog");
        if (PlayerPrefs.HasKey("jump")) keyJump = PlayerPrefs.GetString("jump");
        if (PlayerPrefs.HasKey("sprint")) keySprint = PlayerPrefs.GetString("sprint");
        if (PlayerPrefs.HasKey("attack")) mouseL = ToMouseButton(PlayerPrefs.GetString("attack"), mouseL);
        if (PlayerPrefs.HasKey("defense")) mouseR = ToMouseButton(PlayerPrefs.GetString("defense"), mouseR);
    }

    /// <summary>
    /// CustomButton's mouse labels 左键, 右键 and 中键 are buttons 0, 1 and 2; any other label keeps
    /// the current button.
    /// </summary>
    private int ToMouseButton(string label, int current)
    {
        switch (label)
        {
            case "左键":
                return 0;
            case "右键":
                return 1;
            case "中键":
                return 2;
            default:
                return current;
        }
    }

    private void Update()
    {
        if (AlInput)
        {
            buttonJog.Tick(Input.GetKey(keyJog), 0f, 0f, 0f);
            buttonJump.Tick(Input.GetKey(keyJump), 0f, 0f, 0f);
            // Only the sprint button gets a delay, so only it ever sets isDelaying.
            buttonSprint.Tick(Input.GetKey(keySprint), Time.deltaTime, 0f, 1.15f);
            buttonML.Tick(Input.GetMouseButton(mouseL), 0f, 0f, 0f);
            buttonMR.Tick(Input.GetMouseButton(mouseR), 0f, 0f, 0f);
            buttonMM.Tick(Input.GetMouseButton(mouseM), 0f, 0f, 0f);
            jUp = Input.GetAxis("Mouse Y") * mouseSensitivityY;
            jRight = Input.GetAxis("Mouse X") * mouseSensitivityX;
            // Each axis is -1, 0 or 1; opposite keys held together cancel.
            targetDup = (Input.GetKey(keyUp) ? 1f : 0f) - (Input.GetKey(keyDown) ? 1f : 0f);
            targetDright = (Input.GetKey(keyRight) ? 1f : 0f) - (Input.GetKey(keyLeft) ? 1f : 0f);
            // Disabled input zeroes the targets, so movement eases to rest in about 0.1 seconds
            // while mouse look still updates.
            if (!inputEnabled)
            {
                targetDup = 0f;
                targetDright = 0f;
            }
            dUp = Mathf.SmoothDamp(dUp, targetDup, ref velocityDup, 0.1f);
            dRight = Mathf.SmoothDamp(dRight, targetDright, ref velocityDright, 0.1f);
            // Full diagonal input (1, 1) gives magnitude 1 instead of about 1.41.
            dMag = SquareToCircle(dRight, dUp);
            if (dMag < 0.2f)
            {
                sprint = false;
                timer = 0f;
            }
            // Direction is relative to this object's axes.
            dVec = dRight * transform.right + dUp * transform.forward;
            attack = buttonML.onPressed;
            defense = buttonMR.isPressing;
            if (buttonJog.onPressed)
            {
                // Jog toggles on each press rather than following the held key.
                jog = !jog;
            }
            jump = buttonJump.onPressed;
            // A fresh press of the sprint key sets duck for that frame.
            duck = buttonSprint.onPressed;
            // Reaching the delay starts the sprint and restarts its clock.
            if (buttonSprint.isDelaying)
            {
                sprint = true;
                timer = 0f;
            }
            if (sprint)
            {
                timer += Time.deltaTime;
                // A sprint lasts at most about 5 seconds after its last restart.
                if (timer > 5f)
                {
                    sprint = false;
                    timer = 0f;
                }
            }
        }
        else
        {
            // Other fields keep their last values while input is off.
            dMag = 0f;
        }
    }

    private float SquareToCircle(float x, float y)
    {
        // Each axis is shrunk by the other: x = 1, y = 1 gives 0.707 each.
        var x2 = x * Mathf.Sqrt(1f - y * y / 2f);
        var y2 = y * Mathf.Sqrt(1f - x * x / 2f);
        return Mathf.Sqrt(y2 * y2 + x2 * x2);
    }
}
