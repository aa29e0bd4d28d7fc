using UnityEngine;

/// <summary>
/// Clears "Death" on entry so the death transition fires only once.
/// </summary>
public class Death : StateMachineBehaviour 
{

	 //OnStateEnter is called when a transition starts and the state machine starts to evaluate this state

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
	{
		animator.SetBool ("Death", false);
	}
}
