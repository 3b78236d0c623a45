using UnityEngine;

/// <summary>
/// On each weapon hand. wd is the held weapon's data: WeaponFactory sets it, and Awake picks up
/// one the hand already holds.
/// </summary>
public class Weaponcontroller : MonoBehaviour
{
    public WeaponManager wm;
    public WeaponData wd;

    void Awake()
    {
        wd = GetComponentInChildren<WeaponData>();
    }

    /// <summary>
    /// An enemy's blow is its EnemyAI.ATK; the player's is the weapon's ATK plus StateManager.ATK.
    /// </summary>
    public int GetATK()
    {
        if (wm.am.isAI)
            return wm.am.ea.ATK;
        return wd.ATK + wm.am.sm.ATK;
    }
}
