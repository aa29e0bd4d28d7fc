/*
 * Switches NPC components as objects pass through this trigger volume. On entry a legacy Animation
 * is turned off while DeAttachParent and Animator are turned on. On exit DeAttachParent and
 * Animator are turned off and any Rigidbody is made kinematic, so physics stops moving it. Exit
 * does not turn the Animation back on.
 */
using UnityEngine;

public class NPCDisableEnableInSpecificRange : MonoBehaviour 
{

    void OnTriggerEnter(Collider collide)
    {
       if(collide.gameObject.GetComponent<Animation>())
        {
          collide.gameObject.GetComponent<Animation>().enabled = false;
        }

        if (collide.gameObject.GetComponent<DeAttachParent>())
        {
            collide.gameObject.GetComponent<DeAttachParent>().enabled = true;
        }

        if (collide.gameObject.GetComponent<Animator>())
        {
            collide.gameObject.GetComponent<Animator>().enabled = true;
        }
    }

    void OnTriggerExit(Collider collide)
    {
        if (collide.gameObject.GetComponent<DeAttachParent>())
        {
            collide.gameObject.GetComponent<DeAttachParent>().enabled = false;
        }
        if (collide.gameObject.GetComponent<Rigidbody>())
        {
            collide.gameObject.GetComponent<Rigidbody>().isKinematic = true;
        }
        if (collide.gameObject.GetComponent<Animator>())
        {
            collide.gameObject.GetComponent<Animator>().enabled = false;
        }
    }
}
