/*
 * Logs the rigidbody speed of each Player-tagged object that collides with this one.
 */
using UnityEngine;

public class OnHitShake : MonoBehaviour
{





    void OnCollisionEnter(Collision c)
    {
        if (c.gameObject.CompareTag("Player"))
        {
            Debug.Log("Hit with force : " + c.rigidbody.velocity.magnitude);
            if (c.rigidbody.velocity.magnitude > 2)
            {
            }
            if (c.rigidbody.velocity.magnitude > 3)
            {
            }
        }

    }

}
