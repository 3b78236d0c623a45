/*
 * Passes each frame's Animator root-motion delta to the parent EnemyAI, whose deltaPos applies it
 * only during attack states.
 */
using UnityEngine;
using UnityEngine.AI;
public class AIRootMotion : MonoBehaviour
{
    Animator anim;
    EnemyAI ea;
    void Awake()
    {
        anim = GetComponent<Animator>();
        ea = GetComponentInParent<EnemyAI>();
    }
    private void OnAnimatorMove()
    {
        ea.deltaPos(anim.deltaPosition);
    }
}
