/*
 * Gives an actor a trigger capsule sized from its body collider and turns weapon contacts into
 * damage calls on the owning ActorManager. Angle tests decide whether the hit lands and whether it
 * can be blocked.
 */
using UnityEngine;

[RequireComponent(typeof(CapsuleCollider))]
public class BattleManager : IActorManagerInterface
{
    private void Start()
    {
        var collider = GetComponent<CapsuleCollider>();
        if (am.isAI)
        {
            collider.center = am.ea.cc.center;
            collider.height = am.ea.cc.height;
            collider.radius = am.ea.cc.radius;
        }
        else
        {
            collider.center = am.pc.cpc.center;
            collider.height = am.pc.cpc.height;
            // The player's hit capsule is narrower: a body radius of 0.4 gives 0.3.
            collider.radius = am.pc.cpc.radius * 0.75f;
        }
        collider.isTrigger = true;
    }

    private void OnTriggerEnter(Collider col)
    {
        if (!col.tag.Equals("Weapon"))
            return;
        Weaponcontroller weapon = col.GetComponentInParent<Weaponcontroller>();
        GameObject attacker = weapon.wm.am.gameObject;
        GameObject defender = am.gameObject;
        Vector3 dirToTarget = defender.transform.position - attacker.transform.position;
        Vector3 dirToMe = attacker.transform.position - defender.transform.position;
        float angleToTarget = Vector3.Angle(attacker.transform.forward, dirToTarget);
        float angleToMe = Vector3.Angle(defender.transform.forward, dirToMe);
        float facingAngle = Vector3.Angle(attacker.transform.forward, defender.transform.forward);
        // A hit lands only if the defender is within 90 degrees of the attacker's facing.
        // Face-to-face contact passes both tests, with angles 0 and 0 to each other and a facing
        // angle of 180.
        bool attackValid = angleToTarget < 90f;
        bool blockValid = angleToMe < 45f && Mathf.Abs(facingAngle - 180f) < 45f;
        // Weapons never damage actors on their own side.
        if (weapon.wm.am.isAI == am.isAI)
            return;
        if (am.isAI)
            am.Damage(weapon, attackValid, blockValid, false);
        else
            am.TryDoDamage(weapon, attackValid, blockValid);
    }
}
