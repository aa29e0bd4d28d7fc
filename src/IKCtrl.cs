/*
 * Pins the right hand to a target through Unity's inverse kinematics on each IK pass, or releases
 * the hand when the serialized flag is off.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class IKCtrl : MonoBehaviour
{
    private Animator animator;

    [SerializeField]
    private bool ikActive = false;

    [SerializeField]
    private Transform rightHandObj = null;

    void Awake()
    {
        // The Animator comes from this same object, and RequireComponent only guarantees a
        // Rigidbody, so without an Animator the check in OnAnimatorIK skips all IK work.
        animator = GetComponent<Animator>();
    }

    void OnAnimatorIK()
    {
        if (animator)
        {
            if (ikActive)
            {
                animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1f);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1f);
                // Both weights are already 1 here, so when no target is assigned the goal position
                // and rotation are left unset for this pass.
                if (rightHandObj)
                {
                    animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandObj.position);
                    animator.SetIKRotation(AvatarIKGoal.RightHand, rightHandObj.rotation);
                }
            }
            else
            {
                animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
            }
        }
    }
}
