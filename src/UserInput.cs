using UnityEngine;

/// <summary>
/// The input signals that PlayerInputT fills from keys and mouse and InputAI from its fixed rule.
/// </summary>
public abstract class UserInput : MonoBehaviour
{
    public float dUp;
    public float dRight;
    public float dMag;
    public Vector3 dVec;
    public float jUp;
    public float jRight;
    public float targetDup;
    public float targetDright;
    public float velocityDup;
    public float velocityDright;
    public bool attack;
    public bool defense;
    public bool jog;
    public bool jump;
    public bool duck;
    public bool sprint;
    public bool inputEnabled = true;
    public bool AlInput = true;
    public int attackCombo = 1;
}
