/*
 * Groups the EnemyAI children of this object. It links each one back to itself, scales their stats
 * from the player's grade at Start, and holds the shared target they copy. When the group is
 * empty, trans is activated. When the target dies or leaves this trigger, every member is sent
 * back to its spawn with isReturn set.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.AI;

public class EnemyStronghold : MonoBehaviour
{
    public List<EnemyAI> enemyAIs;
    public GameObject target;
    public GameObject trans;
    void Awake()
    {
        enemyAIs = new List<EnemyAI>(GetComponentsInChildren<EnemyAI>());
        foreach (var item in enemyAIs)
        {
            item.esh = this;
        }
    }
    
    private void Start()
    {
        // Grade is rounded down to a multiple of 10, plus 1; grade 23 gives 21, and each enemy
        // then gets 22 to 29, since the int range excludes 9.
        int regular = GameManager._instance.player.GetComponent<ActorManager>().sm.currenGrade / 10 * 10 + 1;
        int enemyGrade = regular;
        foreach (var item in enemyAIs)
        {
            enemyGrade = enemyGrade + Random.Range(1, 9);
            // maxHP 100 at grade 20 raised to 22 gives 100 + 182 = 282; a negative difference
            // lowers stats.
            item.maxHP = item.maxHP + (int)((enemyGrade - item.grade) * (item.maxHP * 0.91));
            item.currentHP = item.maxHP;
            item.exp = item.exp + (int)((enemyGrade - item.grade) * (item.exp * 1.23));
            item.ATK = item.ATK + (int)((enemyGrade - item.grade) * (item.ATK * 1.23));
            item.DEF = item.DEF + (int)((enemyGrade - item.grade) * (item.DEF * 1.23));
            item.grade = enemyGrade;
            enemyGrade = regular;
        }
    }

    void Update()
    {
        if(enemyAIs.Count<=0&&trans != null)
        {
            trans.SetActive(true);
        }
        if(target!=null&&target.GetComponent<PlayerControllerT>().AnimState("die", "Base Layer"))
        {
            target = null;
            foreach (var item in enemyAIs)
            {
                item.isReturn = true;
                item.nav.destination = item.bornPosition;
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (target != null && other.tag == "Player")
        {
            target = null;
            foreach (var item in enemyAIs)
            {
                item.isReturn = true;
                item.nav.destination = item.bornPosition;
            }
        }
    }

}
