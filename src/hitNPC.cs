/*
 * Clears the Animator's IsHit bool each time the state this behaviour is attached to is entered.
 */
using UnityEngine;

public class hitNPC : StateMachineBehaviour {

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("IsHit", false);
    }
}
