/*
 * On leaving its state, sends each listed message name up the animator's GameObject hierarchy.
 */
using UnityEngine;

public class FSMOnExit : StateMachineBehaviour
{
    public string[] onExitMassage;

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        foreach (var item in onExitMassage)
        {
            animator.gameObject.SendMessageUpwards(item);
        }
    }
}
