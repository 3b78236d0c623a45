/*
 * Same frame loop as AxeMonster, built on EnemyAI: adopt the stronghold's target, face it when
 * idle, then attack when playerInSight, chase a held target, or patrol around the spawn. It
 * differs in using a single attack trigger and a fixed speed blend, and in chasing only until
 * maxAttackDistance.
 */
using UnityEngine;
using UnityEngine.AI;

public class GoblinAI : EnemyAI
{
    public float timer = 0;
    public bool isStop = false;

    void Awake()
    {
        rig = GetComponent<Rigidbody>();
        cc = GetComponent<CapsuleCollider>();
        nav = GetComponent<NavMeshAgent>();
        anim = GetComponentInChildren<Animator>();
        model = transform.Find("Model").gameObject;
        bornPosition = transform.position;
        nav.destination = bornPosition;
        lastTraget = target;
    }
    // Update is called once per frame
    void Update()
    {
        if (anim.GetBool("die"))
        {
            return;
        }
        // Past 20 units the target is dropped; it is copied from esh again only when esh.target
        // changes.
        if (target != null && Vector3.Distance(transform.position, target.transform.position) > 20)
        {
            target = null;
        }
        if (esh.target != lastTraget)
        {
            target = esh.target;
            lastTraget = target;
        }
        // Zero desired velocity means standing, so the enemy faces the target unless attacking,
        // with a Lerp factor of 0.2 at 50 frames per second.
        if (nav.desiredVelocity == Vector3.zero)
        {
            anim.SetFloat("speed", 0);
            if (target != null && !AnimStateTag("attack", "Base Layer"))
            {
                Vector3 toTarget = target.transform.position - transform.position;
                transform.forward = Vector3.Lerp(transform.forward, toTarget, Time.deltaTime * 10);
            }

        }
        else
        {
            // Moving always blends to 1, damped over 0.5 seconds.
            anim.SetFloat("speed", 1, 0.5f, Time.deltaTime);
        }


        if (playerInSight)
        {
            // Ends the pause started in AutoAttack once timer passes 2 seconds.
            if (timer > 2f)
            {
                timer = 0f;
                isStop = false;
            }
            if (!AnimStateTag("attack", "Base Layer"))
            {
                AutoAttack();
            }
            else
            {
                nav.destination = transform.position;
            }
        }
        else
        {
            if (target != null)
            {
                Chase();
            }
            else
            {
                Patrol();
            }
        }




    }
    void Chase()
    {
        nav.destination = target.transform.position;
        // Stops as soon as the target is inside maxAttackDistance, leaving AutoAttack to act once
        // sight is set.
        if (Distance() < maxAttackDistance)
        {
            nav.destination = transform.position;

        }
    }
    void Patrol()
    {
        // Within 0.5 units the return is over; after patrolTime seconds a random point is picked
        // within patrolRadius on x and z around bornPosition.
        if (nav.remainingDistance < 0.5)
        {
            if (isReturn)
            {
                isReturn = false;
            }
            moveTimer += Time.deltaTime;
            if (moveTimer > patrolTime)
            {
                nav.destination = new Vector3(Random.Range(bornPosition.x - patrolRadius, bornPosition.x + patrolRadius), 0, Random.Range(bornPosition.z - patrolRadius, bornPosition.z + patrolRadius));
                moveTimer = 0;
            }
        }
    }
    void AutoAttack()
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
                // attackP is a per-frame chance, checked only once attackInterval seconds have
                // passed since the last attack.
                if (Random.Range(0f, 1f) <= attackP && attackTimer > attackInterval)
                {
                    nav.destination = transform.position;
                    anim.SetTrigger("attack");
                    attackTimer = 0;

                }
                else
                {
                    // Too close without attacking: stop and pause until timer passes 2 seconds.
                    if (Distance() < minAttackDistance)
                    {
                        nav.destination = transform.position;
                        isStop = true;
                    }
                }
            }
        }
    }
    float Distance()
    {
        //目标位置
        Vector3 tarPos = target.transform.position;
        // Height is flattened so only horizontal distance counts.
        tarPos.y = transform.position.y;
        return Vector3.Distance(transform.position, tarPos);
    }
}
