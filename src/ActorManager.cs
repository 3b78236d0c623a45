/*
 * Hub for one actor, player or AI. Awake binds battle and weapon components, plus a state
 * component for the player, and points each one's am back at this object. BattleManager reports
 * weapon hits here: TryDoDamage handles a player defender and Damage handles an AI one. Both raise
 * UpdateHealthBarOnAttack with current and max HP. A shared cooldown allows at most one damaging
 * hit per about 0.95 seconds.
 */
using UnityEngine;

public class ActorManager : MonoBehaviour
{
    public BattleManager bm;
    public WeaponManager wm;
    public StateManager sm;
    public PlayerControllerT pc;
    public EnemyAI ea;
    public bool isAI;
    /// <summary>
    /// Seconds since the last damaging hit. Update stops adding once it passes 1, so it stays
    /// small.
    /// </summary>
    private float timer;
    public event System.Action<float, float> UpdateHealthBarOnAttack;

    void Awake()
    {
        bm = Bind<BattleManager>(transform.Find("BattleManager").gameObject);
        if (isAI)
        {
            ea = GetComponent<EnemyAI>();
            wm = Bind<WeaponManager>(ea.model);
        }
        else
        {
            pc = GetComponent<PlayerControllerT>();
            wm = Bind<WeaponManager>(pc.player);
            sm = Bind<StateManager>(gameObject);
        }
    }

    private void Update()
    {
        if (timer <= 1f)
            timer += Time.deltaTime;
    }

    /// <summary>
    /// Reuses the component if it is present, else adds it; either way sets am so the component's
    /// Start can read this actor.
    /// </summary>
    private T Bind<T>(GameObject go) where T : IActorManagerInterface
    {
        T mono = go.GetComponent<T>();
        if (mono == null)
        {
            mono = go.AddComponent<T>();
        }
        mono.am = this;
        return mono;
    }

    public void TryDoDamage(Weaponcontroller targetWc, bool attackValid, bool blockValid)
    { 
        if (sm.isImmortal)
            return;
        // A valid block plays this actor's block reaction and the attacker's hit reaction instead
        // of taking damage.
        if (sm.isDefense && blockValid)
        {
            Blocked();
            targetWc.wm.am.Hit();
        }
        else if(attackValid && timer > 0.95f && sm.currentHP > 0)
        {
            sm.AddHP(-1 * targetWc.GetATK());
            timer = 0f;
        }
        UpdateHealthBarOnAttack?.Invoke(sm.currentHP, sm.maxHP);
    }

    public void Damage(Weaponcontroller targetWc, bool attackValid, bool blockValid, bool isSkill)
    {
        if (ea.currentState == EnemyState.Die)
            return;
        if (attackValid && timer > 0.95f && ea.currentHP > 0)
        {
            if (isSkill)
                ea.Hit(targetWc.GetATK() + (int)(targetWc.GetATK() * targetWc.wm.am.sm.GetSkillMagin()));
            else
                ea.Hit(targetWc.GetATK());
            timer = 0f;
        }
        UpdateHealthBarOnAttack?.Invoke(ea.currentHP, ea.maxHP);
        if (ea.currentHP <= 0)
            targetWc.wm.am.sm.UpdateExp(ea.exp);
    }

    public void Blocked()
    {
        pc.IssueTrigger("blocked");
    }

    public void Hit()
    {
        if (isAI)
            ea.anim.SetTrigger("hit");
        else
            pc.IssueTrigger("hurt");
    }

    public void Die()
    {
        pc.IssueTrigger("die");
    }

    public void AttackExit()
    {
        wm.WeaponDisable();
    }
}
