/*
 * Wraps an NPC Animator behind methods that set named bool and float parameters. Idle, locomotion
 * and attack each set their own flag and clear the other two. moveAnimation sets IsMove and leaves
 * IsLocomotion unchanged. deathAnimation clears all three and sets IsDeath, which nothing here
 * clears.
 */
using UnityEngine;

public class NPCAnimation {
	private Animator NPCAnim;
	
	public NPCAnimation(Animator animator){
		NPCAnim = animator;
	}
	
	public void turnOnAnimator(){
		NPCAnim.enabled = true;
	}

	public void turnOffAnimator(){
		NPCAnim.enabled = false;
	}
	
	/// <summary>
	/// Returns the named bool parameter's value, not which state is playing.
	/// </summary>
	public bool currentAnimationEquals (string animationState){
		return NPCAnim.GetBool (animationState);
	}
	
	/// <summary>
	/// Likewise reads a float parameter, such as the Speed set below.
	/// </summary>
	public float currentAnimationBlendEquals (string animationState){
		return NPCAnim.GetFloat (animationState);
	}

	public void idleAnimation(){
		NPCAnim.SetBool ("IsIdle", true);
		NPCAnim.SetBool ("IsLocomotion", false);
		NPCAnim.SetBool ("IsAttack", false);
	}
	
	public void locomotionAnimation(){
		NPCAnim.SetBool ("IsIdle", false);
		NPCAnim.SetBool ("IsLocomotion", true);
		NPCAnim.SetBool ("IsAttack", false);
	}

	public void moveAnimation(){
		NPCAnim.SetBool ("IsIdle", false);
		NPCAnim.SetBool ("IsMove", true);
		NPCAnim.SetBool ("IsAttack", false);
	}

	public void setLocomotionSpeed(float speed){
		NPCAnim.SetFloat ("Speed", speed);
	}
	
	public void attackAnimation(){
		NPCAnim.SetBool ("IsIdle", false);
		NPCAnim.SetBool ("IsLocomotion", false);
		NPCAnim.SetBool ("IsAttack", true);
	}
	
	public void deathAnimation(){
		NPCAnim.SetBool ("IsIdle", false);
		NPCAnim.SetBool ("IsLocomotion", false);
		NPCAnim.SetBool ("IsAttack", false);
		NPCAnim.SetBool("IsDeath", true);
	}

	private bool isAnimationAvailable(string layerName, string animationName){
		return NPCAnim.HasState(NPCAnim.GetLayerIndex(layerName), Animator.StringToHash(animationName));
	}

}
