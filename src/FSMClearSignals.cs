/*
 * Animator state behaviour that resets each listed trigger as its state is entered or exited, so a
 * trigger set earlier cannot fire a later transition.
 */
using UnityEngine;

public class FSMClearSignals : StateMachineBehaviour
{
    public string[] clearAtEnter;
    public string[] clearAtExit;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        foreach (var item in clearAtEnter)
        {
            animator.ResetTrigger(item);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        foreach (var item in clearAtExit)
        {
            animator.ResetTrigger(item);
        }
    }
}
