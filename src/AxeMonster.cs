/*
 * Runs one enemy each frame on top of EnemyAI. It adopts the target shared through its
 * EnemyStronghold and sets agent speed and the Animator speed blend. It then attacks when
 * playerInSight is set, chases a held target, or patrols around its spawn. Attacks depend on
 * attackTimer, attackP and horizontal distance. Closing inside minAttackDistance without attacking
 * starts a pause counted by timer. esh must be set before Update, as EnemyStronghold.Awake does,
 * and after the die bool is set Update does nothing.
 */
using UnityEngine;
using UnityEngine.AI;

public class AxeMonster : EnemyAI
{
    public float timer=0;
    public bool isStop=false;
    /// <summary>
    /// Set after attack 1, so the next attack AutoAttack picks is 4.
    /// </summary>
    bool attack4 = false;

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
        if(anim.GetBool("die"))
        {
            return;
        }
        if(target!=null)
        {
            nav.speed = 3.5f;
        }
        else
        {
            nav.speed = 2f;
        }

        if (target!=null&&Vector3.Distance(transform.position, target.transform.position) > 20)
        {
            target = null;
        }

        // Copies esh.target only when it differs from the last copy, so a null set by the
        // stronghold also clears target.
        if(esh.target!=lastTraget)
        {
            target = esh.target;
            lastTraget = target;
        }
        if (nav.desiredVelocity == Vector3.zero)
        {
            
            anim.SetFloat("speed", 0);
            if (target!=null&&!AnimStateTag("attack", "Base Layer"))
            {
                Vector3 toTarget = target.transform.position - transform.position;
                transform.forward = Vector3.Lerp(transform.forward, toTarget, Time.deltaTime * 10);
            }
            
            
        }
        else
        {
            // Blend value is 2 while a target is held and 1 while patrolling, damped over 0.2
            // seconds.
            anim.SetFloat("speed", target?2:1, 0.2f, Time.deltaTime);
        }


        if (playerInSight)
        {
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
                // While an attack plays the agent holds still, and root motion through deltaPos
                // moves the body.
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
        if (Distance() < minAttackDistance)
        {
            nav.destination = transform.position;
            
        }
    }
    void Patrol()
    {
        // Within 0.5 units the return trip is over. After patrolTime a random point in a square
        // around bornPosition is chosen, so patrolRadius 5 and spawn x 10 give x from 5 to 15.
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
                if (Random.Range(0f, 1f) <= attackP && attackTimer > attackInterval)
                {
                    // Within 1 unit of maxAttackDistance attack 5 is used; with a maximum of 4, a
                    // distance of 3.5 picks it.
                    if (Distance() >= maxAttackDistance - 1f)
                    {
                        anim.SetInteger("attack", 5);
                        return;
                    }
                    // This branch and the attack 5 branch return before attackTimer is reset.
                    if (attack4)
                    {
                        attack4 = false;
                        anim.SetInteger("attack", 4);
                        return;
                    }
                    // The int overload excludes 4, giving 1, 2 or 3.
                    int attack = Random.Range(1, 4);
                    anim.SetInteger("attack", attack);
                    attack4 = attack == 1;
                    attackTimer = 0;
                }
                else
                {
                    if (Distance() < minAttackDistance)
                    {
                        nav.destination = transform.position;
                        isStop = true;
                    }
                }
            }
        }
    }
    public void locomotionEnter()
    {
        anim.SetInteger("attack", 0);
    }
    float Distance()
    {
        //目标位置
        Vector3 tarPos = target.transform.position;
        tarPos.y = transform.position.y;
        return Vector3.Distance(transform.position, tarPos);
    }
}
