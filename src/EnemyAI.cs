/*
 * Base for enemy controllers: it holds components, combat stats and AI tuning values that
 * subclasses and the FindTarget and LockTarget sensors read and write. Hit lowers HP and, at zero,
 * flags death and schedules Die one second later. Die removes the enemy from its stronghold's list
 * and destroys it. deltaPos lets root motion move the enemy only while an attack-tagged state
 * plays.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    #region 组件
    [Header("-----组件-----")]
    public Rigidbody rig;
    public CapsuleCollider cc;
    public Animator anim;
    public GameObject model;
    public UnityEngine.AI.NavMeshAgent nav;
    public EnemyStronghold esh;
    #endregion

    #region 属性数值所有生物共有
    [Header("-----属性数值-----")]
    public int maxHP;
    public int currentHP;
    public int exp;
    public int grade;
    public int ATK;
    public int DEF;
    public int speed;
    #endregion

    #region 其它数值
    [Header("-----其它-----")]
    public EnemyState currentState;
    public GameObject target;
    public GameObject lastTraget;
    //目标是否进入视野
    public bool playerInSight;
    //最大攻击范围
    public float maxAttackDistance;
    //最小攻击范围
    public float minAttackDistance;
    //移动时间间隔
    public float moveInterval;
    //攻击间隔
    public float attackInterval;
    //追踪距离
    public float ChasingDistance;
    //到目标的距离和方向
    public Vector3 deltaTargetPos;
    //攻击概率,满足条件后进入攻击状态
    public float attackP;
    //巡逻半径
    public float patrolRadius;
    //巡逻时间
    public float patrolTime=2;
    //出生位置
    public Vector3 bornPosition;
    //从追逐返回
    public bool isReturn;
    //定时器
    protected float moveTimer, attackTimer, chaseTimer;
    //目标转向
    protected Vector3 targetRotation;
    #endregion
    public void Hit(int value)
    {
        // Hits after death are ignored, so Die is scheduled only once.
        if(currentHP<=0)
        {
            return;
        }
        anim.SetTrigger("hit");
        // Clamped to 0..maxHP: with 10 HP a 15-point hit gives 0, and a negative value heals no
        // higher than maxHP.
        currentHP = Mathf.Clamp(currentHP - value,0,maxHP);
        if(currentHP<=0)
        {
            currentState = EnemyState.Die;
            anim.SetBool("die", true);
            Invoke("Die", 1.0f);
        }
    }
    void Die()
    {
        esh.enemyAIs.Remove(this);
        Destroy(gameObject);
    }
    public void SetTarget(GameObject target)
    {
        this.target = target;
        anim.SetTrigger("victory");
    }
    //根据动画驱动位移
    public void deltaPos(Vector3 pos)
    {
        if (AnimStateTag("attack", "Base Layer"))
        {
            transform.position = transform.position + pos;
        }
    }
    public bool AnimStateTag(string tagName, string layer = "Base Layer")
    {
        // Looks up the layer index by name and tests the tag of that layer's current state.
        return anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex(layer)).IsTag(tagName);
    }
}
