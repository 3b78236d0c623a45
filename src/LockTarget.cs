/*
 * Path-length sensor on an enemy's sphere trigger. While the player stays inside, it asks the
 * NavMeshAgent for a path and adds up the segments from this object through each corner to the
 * player.
 */
using UnityEngine;
using UnityEngine.AI;

public class LockTarget : MonoBehaviour
{
    public EnemyAI ai;
    public SphereCollider sc;
    private void Start()
    {
        ai = GetComponentInParent<EnemyAI>();
        sc = GetComponent<SphereCollider>();
    }

    private void OnTriggerStay(Collider other)
    {
        
        if (other.tag == "Player")
        {
            NavMeshPath path = new NavMeshPath();
            if (ai.nav.CalculatePath(other.transform.position, path))
            {
                Vector3[] ps = new Vector3[path.corners.Length + 2];
                ps[0] = transform.position;
                ps[ps.Length - 1] = other.transform.position;
                for (int i = 0; i < path.corners.Length; i++)
                {
                    ps[i + 1] = path.corners[i];
                }
                float allDis = 0;
                for (int i = 1; i < ps.Length; i++)
                {
                    allDis += (ps[i] - ps[i - 1]).magnitude;
                }
                // A walked length under the sphere's radius sets the target for the enemy and its
                // stronghold, unless the enemy is returning; playerInSight is left to FindTarget.
                if (allDis < sc.radius&&!ai.isReturn)
                {
                    ai.target = other.gameObject;
                    ai.esh.target = other.gameObject;
                }
                
            }
            
        }

    }
    
}
