using UnityEngine;

/// <summary>
/// The player's numbers, on the player root; start values come from the layout.
/// </summary>
public class StateManager : IActorManagerInterface
{
    public int currentHP;
    public int maxHP;
    public int currentMP;
    public int maxMP;
    public float currentStamina;
    public float maxStamina;
    public int currenGrade;
    public int exp;
    public int ATK;
    public int DEF;
    public bool isDefense;
    public bool isImmortal;

    private void Update()
    {
        // isImmortal covers the dodge, the state "duck".
        isDefense = am.pc.AnimState("defense");
        isImmortal = am.pc.AnimState("duck");
        // Sprinting drains 20 stamina a second; otherwise it refills at 10 a second.
        currentStamina = Mathf.Clamp(currentStamina + (am.pc.pi.sprint ? -20f : 10f) * Time.deltaTime, 0f, maxStamina);
    }

    /// <summary>
    /// HP stays within 0..maxHP; reaching 0 kills the player.
    /// </summary>
    public void AddHP(int value)
    {
        currentHP = Mathf.Clamp(currentHP + value, 0, maxHP);
        if (currentHP == 0)
            am.Die();
    }

    /// <summary>
    /// With enough MP the cost is paid and true returned; otherwise nothing changes.
    /// </summary>
    public bool GetMP(int cost)
    {
        if (currentMP < cost)
            return false;
        currentMP -= cost;
        return true;
    }

    /// <summary>
    /// Each full currenGrade × 100 exp raises the grade by one and the rest carries: grade 2 with
    /// 150 exp gaining 100 becomes grade 3 with 50.
    /// </summary>
    public void UpdateExp(int value)
    {
        exp += value;
        while (exp >= currenGrade * 100)
        {
            exp -= currenGrade * 100;
            currenGrade++;
        }
    }

    /// <summary>
    /// The bonus ratio of a skill's blow: grade 5 adds half the ATK.
    /// </summary>
    public float GetSkillMagin()
    {
        return currenGrade / 10f;
    }
}
