/*
 * On entering its state, sends each listed message name to the animator's GameObject and its
 * ancestors.
 */
using UnityEngine;

public class FSMOnEnter : StateMachineBehaviour
{
    public string[] onEnterMassage;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        foreach (var item in onEnterMassage)
        {
            animator.gameObject.SendMessageUpwards(item);
        }
    }
}
