using UnityEngine;

/// <summary>
/// On leaving the jump attack, its flag and the run and idle flags are cleared, so the next state
/// must be set anew.
/// </summary>
public class JumpAttack : StateMachineBehaviour
{

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("JumpAttack", false);
        animator.SetBool("isRun", false);
        animator.SetBool("isIdle", false);
    }
}
