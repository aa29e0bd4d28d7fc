/*
 * At start, adds a RigidBodyFPSDrop component to every object in this hierarchy, itself included,
 * that carries a Rigidbody.
 */
using UnityEngine;

public class PreyRigidbodyFPSDrop : MonoBehaviour {

    private Rigidbody[] bodies;

    void Start()
    {
        bodies = this.GetComponentsInChildren<Rigidbody>();
        for (int i = 0; i < bodies.Length; i++)
        {
            bodies[i].gameObject.AddComponent<RigidBodyFPSDrop>();
        }
    }
}
