using UnityEngine;

/// <summary>
/// On entering the hit state every movement flag is cleared so the animator does not leave it at
/// once.
/// </summary>
public class Hit : StateMachineBehaviour
{
	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.SetBool ("isIdle", false);
		animator.SetBool ("isWalkBack", false);
		animator.SetBool ("isRun", false);
		animator.SetBool ("isDie", false);
		animator.SetBool ("isAttack", false);
	}
}
