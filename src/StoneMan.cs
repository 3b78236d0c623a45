/*
 * Drives an EnemyAI through a NavMeshAgent each frame until its die flag is set. It drops a target
 * more than 20 units away, adopts esh.target whenever that changes, and turns toward the target
 * while standing still. With the player in sight it runs the attack loop. Otherwise it chases a
 * remembered target or patrols around its start point.
 */
using UnityEngine;
using UnityEngine.AI;

public class StoneMan : EnemyAI
{
    public float timer;
    public bool isStop;

    void Awake()
    {
        rig = GetComponent<Rigidbody>();
        cc = GetComponent<CapsuleCollider>();
        nav = GetComponent<NavMeshAgent>();
        anim = GetComponentInChildren<Animator>();
        model = transform.Find("Model").gameObject;
        bornPosition = transform.position;
        nav.destination = bornPosition;
        // Caching the start target means esh.target only overrides target when it changes, so a
        // target dropped for distance stays dropped.
        lastTraget = target;
    }

    private void Update()
    {
        if (anim.GetBool("die"))
            return;
        if (target != null && Vector3.Distance(transform.position, target.transform.position) > 20f)
            target = null;
        if (esh.target != lastTraget)
        {
            target = esh.target;
            lastTraget = target;
        }
        if (nav.desiredVelocity == Vector3.zero)
        {
            anim.SetFloat("speed", 0f);
            if (target != null && !AnimStateTag("attack"))
            {
                // Height is flattened so the turn stays horizontal; at 60 frames a second the Lerp
                // factor is about 0.17.
                Vector3 toTarget  = new Vector3(target.transform.position.x, transform.position.y, target.transform.position.z) - transform.position;
                transform.forward = Vector3.Lerp(transform.forward, toTarget, Time.deltaTime * 10f);
            }
        }
        else
            anim.SetFloat("speed", 1f, 0.5f, Time.deltaTime);
        if (playerInSight)
        {
            // After a stop, AutoAttack counts timer up; once past 2 seconds the approach resumes.
            if (timer > 2f)
            {
                timer = 0f;
                isStop = false;
            }
            if (!AnimStateTag("attack"))
                AutoAttack();
            else
                nav.destination = transform.position;
        }
        else if (target != null)
            Chase();
        else
            Patrol();
    }

    private void Chase()
    {
        nav.destination = target.transform.position;
        // The chase halts inside minAttackDistance.
        if (Distance() < minAttackDistance)
            nav.destination = transform.position;
    }

    private void Patrol()
    {
        // After arriving, it waits patrolTime, then picks a random point within patrolRadius on x
        // and z of the born position, at height 0.
        if (nav.remainingDistance < 0.5f)
        {
            if (isReturn)
                isReturn = false;
            moveTimer += Time.deltaTime;
            if (moveTimer > patrolTime)
            {
                nav.destination = new Vector3(Random.Range(bornPosition.x - patrolRadius, bornPosition.x + patrolRadius), 0f, Random.Range(bornPosition.z - patrolRadius, bornPosition.z + patrolRadius));
                moveTimer = 0f;
            }
        }
    }

    private void AutoAttack()
    {
        attackTimer += Time.deltaTime;
        if (isStop)
        {
            timer += Time.deltaTime;
        }
        else
        {
            nav.destination = target.transform.position;
            if (Distance() < maxAttackDistance)
            {
                // Once attackInterval has passed, each frame attacks with chance attackP;
                // Random.Range(1, 3) picks attack 1 or 2.
                if (Random.Range(0f, 1f) <= attackP && attackTimer > attackInterval)
                {
                    nav.destination = transform.position;
                    anim.SetInteger("attack", Random.Range(1, 3));
                    attackTimer = 0f;
                }
                else if (Distance() < minAttackDistance)
                {
                    nav.destination = transform.position;
                    isStop = true;
                }
            }
        }
    }

    public void OnlocomotionEnter()
    {
        // Clears the attack parameter when locomotion resumes.
        anim.SetInteger("attack", 0);
    }

    private float Distance()
    {
        // Distance ignores the height difference.
        Vector3 tarPos = target.transform.position;
        tarPos.y = transform.position.y;
        return Vector3.Distance(transform.position, tarPos);
    }
}
