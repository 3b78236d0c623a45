/*
 * Sends each listed message name up the animator's GameObject hierarchy on every frame the state
 * updates.
 */
using UnityEngine;

public class FSMOnUpdate : StateMachineBehaviour
{
    public string[] onUpdateMassage;
    
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        foreach (var item in onUpdateMassage)
        {
            animator.gameObject.SendMessageUpwards(item);
        }
    }
}
