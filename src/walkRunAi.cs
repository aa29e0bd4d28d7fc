/*
 * Each frame looks for a Player-tagged collider within 20 units and, given a TargetPoint, sends
 * the NavMeshAgent toward it. It walks at speed 2 when no player is found and runs at 5 when one
 * is, swapping the Walk and Run animator bools to match.
 */
using UnityEngine;

public class walkRunAi : MonoBehaviour {

	public GameObject PlayerFound;
	private NavMeshAgent Agent;
	private Animator AgentAnimator;

	public GameObject TargetPoint;

	// Use this for initialization
	void Start () 
	{
		Agent = GetComponent<NavMeshAgent> ();
		AgentAnimator = GetComponent<Animator> ();
	}

	// Update is called once per frame
	void Update () 
	{
		Collider[] hitColliders = Physics.OverlapSphere (transform.position, 20f);

		foreach (var hitCol in hitColliders)
		{
			if (hitCol.gameObject.CompareTag ("Player")) 
			{
				PlayerFound = hitCol.gameObject;
				break;
			} 
			else 
			{
				// With no colliders in range, the loop never runs and PlayerFound keeps last
				// frame's value.
				PlayerFound = null;
			}
		}

		if (PlayerFound == null && TargetPoint) 
		{
			Agent.speed = 2.0f;

			if (Agent.isOnNavMesh) 
			{
				Agent.SetDestination (TargetPoint.transform.position);
			}

			if (!AgentAnimator.GetBool("Walk")) 
			{
				AgentAnimator.SetBool ("Walk", true);
				AgentAnimator.SetBool ("Run", false);
			}
		}

		if (PlayerFound != null && TargetPoint) 
		{
			Agent.speed = 5.0f;

			if (Agent.isOnNavMesh) 
			{
				Agent.SetDestination (TargetPoint.transform.position);
			}

			if (!AgentAnimator.GetBool("Run")) 
			{
				AgentAnimator.SetBool ("Run", true);
				AgentAnimator.SetBool ("Walk", false);
			}
		}
	}
}
