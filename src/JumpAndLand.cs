/*
 * Clears the isIdle animator flag whenever the attached animator state is entered.
 */
using UnityEngine;

public class JumpAndLand : StateMachineBehaviour {

	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.SetBool ("isIdle", false);
	}
}
