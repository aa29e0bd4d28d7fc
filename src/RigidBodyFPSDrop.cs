/*
 * Caches this object's Rigidbody and the Player transform, disables itself when no Rigidbody
 * exists, and raises the working flag one second after Start.
 */
using UnityEngine;

public class RigidBodyFPSDrop : MonoBehaviour {

    Rigidbody body;
    Transform player;
    bool working;


    void Start()
    {
        body = GetComponent<Rigidbody>();

        player = GameObject.FindGameObjectWithTag("Player").transform;

        //safe check if there is no rigidbody
        if (!body)
            GetComponent<RigidBodyFPSDrop>().enabled = false;

        Invoke("setWorking",1);
    }

    void FixedUpdate()
    {
       
    }

    void setWorking()
    {
        working = true;
    }


}
