/*
 * Passes the player entering or leaving this trigger to the parent ShooterController, setting its
 * isFire flag and switching the animator to shooting or idle at once; the shooter's Update then
 * picks shoot or idle by distance.
 */
using UnityEngine;

public class TriggerEnter : MonoBehaviour

{
    ShooterController SC;
    void Start()
    {
        SC = GetComponentInParent<ShooterController>();
    }

    void OnTriggerEnter(Collider obj)
    {
        if (obj.CompareTag("Player"))
        {

            SC.isFire = true;
            SC.shooterAnimator.SetBool("IsIdle", false);
            SC.shooterAnimator.SetBool("IsShoot", true);
        }
    }
    void OnTriggerExit(Collider obj)
    {
        if (obj.CompareTag("Player"))
        {
            SC.isFire = false;
            SC.shooterAnimator.SetBool("IsIdle", true);
            SC.shooterAnimator.SetBool("IsShoot", false);
        }
    }
}
