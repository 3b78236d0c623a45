/*
 * Sight sensor on an enemy's trigger child. While the player stays inside, sight is marked only if
 * the player lies within half of visualField from forward and a ray cast from one unit up hits the
 * player first. Sight sets the target for both the enemy and its stronghold, and is refused while
 * the enemy is returning.
 */
using UnityEngine;


//视野判定
public class FindTarget : MonoBehaviour
{
    public float visualField = 120;

    public EnemyAI ai;
    private void Start()
    {
        ai = GetComponentInParent<EnemyAI>();
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            //射线投射，判断目标是否进入视野
            //射线方向
            Vector3 dir = other.transform.position - transform.position;
            RaycastHit hit;
            Physics.Raycast(transform.position + Vector3.up, dir, out hit);
            //判断目标的方向向量，和自身的正方向之间的夹角
            if (Vector3.Angle(transform.forward, dir) < visualField * 0.5f && hit.collider != null && (hit.collider).tag=="Player"&&!ai.isReturn)
            {
                ai.playerInSight = true;
                ai.target = other.gameObject;
                ai.esh.target = other.gameObject;
            }
            else
            {
                GetComponentInParent<EnemyAI>().playerInSight = false;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            ai.playerInSight = false;
        }
    }
}
