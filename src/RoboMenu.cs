/*
 * Walks the player to Point in a menu scene. While farther than 3 units it sets the robot's motion
 * to 1 and steers the NavMeshAgent toward Point. On arrival it shifts form once and starts a timed
 * script that waits 2 seconds, sets the shark's attack to 3, waits 2, sets it to 1, waits 3 and
 * shifts again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoboMenu : MonoBehaviour {

    public Transform Point;
    bool isTransformed;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (!isTransformed)
        {
            if (Vector3.Distance(transform.position, Point.position) > 3)
            {
                GetComponent<PlayerController>().Robo.GetComponent<Animator>().SetFloat("motion", 1);
                GetComponent<NavMeshAgent>().SetDestination(Point.position);
            }
            else if(!isTransformed)
            {
                // Setting isTransformed keeps Update out of this branch from now on, so the shift
                // and the coroutine start only once.
                isTransformed = true;
                GetComponent<PlayerController>().ShowShift();
                StartCoroutine(attack());
            }
        }      
    }

    IEnumerator attack()
    {
        yield return new WaitForSeconds(2f);
        GetComponent<PlayerController>().Shark.GetComponent<Animator>().SetInteger("attack", 3);

        yield return new WaitForSeconds(2f);
        GetComponent<PlayerController>().Shark.GetComponent<Animator>().SetInteger("attack", 1);

        yield return new WaitForSeconds(3f);
        GetComponent<PlayerController>().ShowShift();

    }
}
