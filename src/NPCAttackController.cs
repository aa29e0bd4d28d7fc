/*
 * Drives an Animator with three mutually exclusive bools, IsRun, IsIdle and IsAttack, from trigger
 * events. While a Player-tagged collider stays in the trigger, the object faces it and runs toward
 * it until within 2 units, then attacks. On exit it goes idle, and the Animator is switched off 2
 * seconds later.
 */
using UnityEngine;

public class NPCAttackController : MonoBehaviour
{
    private Animator anim;

    private float runSpeed = 0.0075f;

    // Use this for initialization
    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
    }

    void SetRunAnim()
    {
        // Each setter writes only when its own bool is not already true, so calling it every
        // physics step leaves the flags untouched once they are set.
        if (!anim.GetBool("IsRun"))
        {
            anim.SetBool("IsRun", true);
            anim.SetBool("IsIdle", false);
            anim.SetBool("IsAttack", false);
        }
    }

    void SetIdleAnim()
    {
        if (!anim.GetBool("IsIdle"))
        {
            anim.SetBool("IsIdle", true);
            anim.SetBool("IsRun", false);
            anim.SetBool("IsAttack", false);
        }
    }

    void SetAttackAnim()
    {
        if (!anim.GetBool("IsAttack"))
        {
            anim.SetBool("IsAttack", true);
            anim.SetBool("IsRun", false);
            anim.SetBool("IsIdle", false);
        }
    }

    void Update()
    {
    }

    void OnTriggerEnter(Collider collide)
    {
        // Any collider entering, whether tagged Player or not, switches the Animator on.
        anim.enabled = true;
    }

    void OnTriggerStay(Collider collide)
    {
        if (collide.gameObject.CompareTag("Player"))
        {
            anim.enabled = true;

            gameObject.transform.LookAt(collide.gameObject.transform);

            if (Vector3.Distance(gameObject.transform.position, collide.gameObject.transform.position) > 2.0f)
            {
                SetRunAnim();

                // Translate works in local space along the facing just set by LookAt. It moves
                // 0.015 units per OnTriggerStay call, with no time scaling, so the speed follows
                // the physics step rate.
                gameObject.transform.Translate(Vector3.forward * runSpeed * 2.0f);
            }
            else
            {
                SetAttackAnim();
            }
        }
    }

    void OnTriggerExit(Collider collide)
    {
        SetIdleAnim();
        Invoke("SetAnimOff", 2.0f);
    }

    void SetAnimOff()
    {
        anim.enabled = false;
    }
}
