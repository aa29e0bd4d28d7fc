/*
 * Keeps six Animator bools (isIdle, isWalkBack, isRun, getHit, isDie and isAttack) in step. Each
 * state method sets its own flag true and clears the other five. No method here sets isAttack
 * true, and SwimAnimation changes nothing, so calling it leaves the previous state in place. The
 * two query methods read a parameter by name and return its value.
 */
using UnityEngine;

/// <summary>
/// Thin wrapper that sets the animator's state bools so exactly one state is active at a time.
/// </summary>
public class PlayerAnimation {

    private Animator playerAnim;

    public PlayerAnimation(Animator animator)
    {
        playerAnim = animator;
    }

    /// <summary>
    /// Returns the named bool parameter, so it tells whether that flag is set, not which Animator
    /// state is playing.
    /// </summary>
    public bool CurrentAnimationEquals(string animationState)
    {
       return playerAnim.GetBool(animationState);
    }

    /// <summary>
    /// Returns the named float parameter as currently stored on the Animator.
    /// </summary>
    public float CurrentAnimationBlendEquals(string animationState)
    {
         return playerAnim.GetFloat(animationState);
    }

    public void IdleAnimation()
    {
        playerAnim.SetBool("isIdle", true);
        playerAnim.SetBool("isWalkBack", false);
        playerAnim.SetBool("isRun",false);
        playerAnim.SetBool("getHit",false);
        playerAnim.SetBool("isDie",false);
        playerAnim.SetBool("isAttack", false);
    }

    public void RunAnimation()
    {
        playerAnim.SetBool("isWalkBack", false);
        playerAnim.SetBool("isRun", true);
        playerAnim.SetBool("getHit", false);
        playerAnim.SetBool("isDie", false);
        playerAnim.SetBool("isIdle", false);
        playerAnim.SetBool("isAttack", false);
    }

    public void WalkAnimation()
    {
        playerAnim.SetBool("isWalkBack", true);
        playerAnim.SetBool("isRun", false);
        playerAnim.SetBool("getHit", false);
        playerAnim.SetBool("isDie", false);
        playerAnim.SetBool("isIdle", false);
        playerAnim.SetBool("isAttack", false);
    }

    /// <summary>
    /// Sets no flags, so whichever state was active before stays active.
    /// </summary>
    public void SwimAnimation()
    {

    }

    public void GetHitAnimation()
    {
        playerAnim.SetBool("getHit",true);
        playerAnim.SetBool("isWalkBack", false);
        playerAnim.SetBool("isRun", false);
        playerAnim.SetBool("isDie", false);
        playerAnim.SetBool("isIdle", false);
        playerAnim.SetBool("isAttack", false);
    }

    public void DeathAnimation()
    {
        playerAnim.SetBool("isDie", true);
        playerAnim.SetBool("isWalkBack", false);
        playerAnim.SetBool("isRun", false);
        playerAnim.SetBool("getHit", false);
        playerAnim.SetBool("isIdle", false);
        playerAnim.SetBool("isAttack", false);
    }
}
