/*
 * Moves the player's Rigidbody and drives its Animator from UserInput. Update sets animator
 * parameters and triggers and computes a planar velocity. FixedUpdate applies that velocity along
 * with one-shot thrust and queued position offsets. Animator state messages sent up from the Model
 * child call the On... methods, which disable input, lock the planar velocity and set the busy
 * flags that gate later triggers, until OnGround clears them all.
 */
using UnityEngine;

public class PlayerControllerT : MonoBehaviour
{
    public GameObject player;
    [Header("----- 摩擦材质设置 -----")]
    public PhysicMaterial frictionOne;
    public PhysicMaterial frictionZero;
    private Animator anim;
    public UserInput pi;
    public float walkSpeed = 2f;
    public float jogSpeed = 1.5f;
    public float jumpVelocity = 5f;
    public float duckVelocity = 2f;
    public CapsuleCollider cpc;
    /// <summary>
    /// The flame that carries Effect; inactive until a skill starts.
    /// </summary>
    public GameObject skillEffect;
    private Rigidbody rig;
    private Vector3 planarVec;
    private Vector3 thrustVec;
    private bool canAttack;
    private bool onJump;
    private bool onDuck;
    private bool onAttack;
    private bool onDefense;
    private bool onHit;
    private bool lockPlanar;
    /// <summary>
    /// Seconds since the last attack started; once past 3, the combo resets to its first step.
    /// </summary>
    private float comboTimer;
    /// <summary>
    /// Offsets queued by deltaPos, applied and cleared in the next FixedUpdate.
    /// </summary>
    private Vector3 deltaTargetPos = Vector3.zero;

    void Awake()
    {
        player = transform.Find("Model").gameObject;
        anim = player.GetComponent<Animator>();
        pi = GetComponent<UserInput>();
        cpc = GetComponent<CapsuleCollider>();
        rig = GetComponent<Rigidbody>();
    }

    private void Update()
    { 
        comboTimer += Time.deltaTime;
        if (this.comboTimer > 3f)
            pi.attackCombo = 1;
        // Forward moves halfway toward 1, 2 or 3 for walk, jog or sprint, then is scaled by input:
        // starting from 1 while sprinting with full input, it goes 2, 2.5, 2.75.
        this.anim.SetFloat("forward", pi.dMag * Mathf.Lerp(anim.GetFloat("forward"), pi.sprint ? 3f : (pi.jog ? 2f : 1f), 0.5f));
        // Defense follows input only while no jump, duck, attack, hit or die state is active.
        if (!onJump && !onDuck && !onAttack && !onHit && !this.AnimState("die"))
        {
            anim.SetBool("defense", pi.defense);
        }
        if (pi.jump && !onAttack && !onDefense)
        {
            anim.SetTrigger("jump");
            canAttack = false;
        }
        if (pi.duck && !onAttack && !onDefense)
        {
            anim.SetTrigger("duck");
            canAttack = false;
        }
        // Above 8 units per second the duck trigger is also set.
        if (rig.velocity.magnitude > 8f)
        {
            anim.SetTrigger("duck");
            canAttack = false;
        }
        anim.SetInteger("attackCombo", pi.attackCombo);
        // canAttack is cleared by jump and duck and restored only by OnGround.
        if (pi.attack && (this.AnimState("ground") || AnimStateTag("attack")) && canAttack)
        {
            anim.SetTrigger("attack");
        }
        if (pi.attack && AnimState("blocked"))
        {
            anim.SetTrigger("counterattack");
        }
        if (pi.dMag > 0.1f)
        {
            player.transform.forward = Vector3.Slerp(player.transform.forward, pi.dVec, 0.5f);
        }
        if (!lockPlanar)
        {
            // A locked planar velocity keeps its last value through jumps, ducks and falls. Full
            // jogging input gives 1 * 2 * 1.5 = 3 units per second.
            planarVec = pi.dMag * player.transform.forward * walkSpeed * (pi.jog ? jogSpeed : 1f);
        }
    }

    private void FixedUpdate()
    {
        rig.position += deltaTargetPos;
        // Vertical speed is kept from physics, and thrust counts for one step only.
        rig.velocity = new Vector3(planarVec.x, rig.velocity.y, planarVec.z) + thrustVec;
        thrustVec = Vector3.zero;
        deltaTargetPos = Vector3.zero;
    }

    public bool AnimState(string name, string layer = "Base Layer")
    {
        return anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex(layer)).IsName(name);
    }

    public bool AnimStateTag(string tagName, string layer = "Base Layer")
    {
        return anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex(layer)).IsTag(tagName);
    }

    public void deltaPos(Vector3 pos)
    {
        deltaTargetPos += pos;
    }

    public void OnJumpEnter()
    {
        this.pi.inputEnabled = false;
        lockPlanar = true;
        onJump = true;
        thrustVec = new Vector3(0f, jumpVelocity, 0f);
    }

    /// <summary>
    /// Landing restores input and friction and clears every busy flag.
    /// </summary>
    public void OnGround()
    {
        this.pi.inputEnabled = true;
        lockPlanar = false;
        onJump = false;
        onDuck = false;
        onAttack = false;
        onDefense = false;
        onHit = false;
        canAttack = true;
        cpc.material = frictionOne;
    }

    public void OnGroundExit()
    {
        // Off the ground the collider uses the zero-friction material.
        cpc.material = frictionZero;
    }

    public void OnFallEnter()
    {
        this.pi.inputEnabled = false;
        lockPlanar = true;
    }

    public void OnDuckEnter()
    {
        this.pi.inputEnabled = false;
        lockPlanar = true;
        onDuck = true;
        thrustVec = new Vector3(0f, duckVelocity, 0f);
    }

    public void isOnGround()
    {
        anim.SetBool("ground", true);
    }

    public void isNotGround()
    {
        anim.SetBool("ground", false);
    }

    public void OnAttackC1Enter()
    {
        onAttack = true;
        this.pi.inputEnabled = false;
        this.pi.attackCombo++;
        // The combo cycles 1, 2, 3: entering from 3 gives 4, which wraps to 1.
        if (pi.attackCombo >= 4)
        {
            pi.attackCombo = 1;
        }
        comboTimer = 0f;
    }

    public void OnDefenseEnter()
    {
        onDefense = true;
        pi.inputEnabled = false;
    }

    public void OnHitEnter()
    {
        onHit = true;
        pi.inputEnabled = false;
        planarVec = Vector3.zero;
    }

    /// <summary>
    /// Skills start only from the free state "ground". Skill 1 is the transformation, during which
    /// UIManager skips its input.
    /// </summary>
    public bool UseSkill(int value)
    {
        if (!AnimState("ground"))
            return false;
        anim.SetTrigger("skill" + value);
        skillEffect.SetActive(true);
        if (value == 1)
            UIManager._instance.isInTrans = true;
        return true;
    }

    public void OnSkillExit()
    {
        skillEffect.SetActive(false);
        // Clears the transformation flag whichever skill ended.
        UIManager._instance.isInTrans = false;
    }

    public void IssueTrigger(string TriggerName)
    {
        anim.SetTrigger(TriggerName);
    }

    public void OnDieEnter()
    {
        // Turning AlInput off stops PlayerInputT from reading input and holds dMag at zero.
        this.pi.AlInput = false;
        planarVec = Vector3.zero;
    }
}
