/*
 * Wanders a NavMeshAgent between randomly chosen children of PointsArray, choosing another child
 * whenever it gets within 2 units of the current one. It switches walk and run speed and animation
 * as a Player-tagged collider enters or leaves its trigger.
 */
using UnityEngine;

public class AnimalBehaviour : MonoBehaviour
{

    public Transform PointsArray;
    private NavMeshAgent _agent;
    private Animator _anim;    

    private Transform point;

    // Use this for initialization
    void Start()
    {
        _agent = GetComponent<NavMeshAgent>();
        _anim = GetComponent<Animator>();
        // A high turn rate lets the agent face each new destination quickly.
        _agent.angularSpeed = 300;
        SetWalk();
        SetNextPoint();

    }

    void SetIdel()
    {
        _anim.SetTrigger("Idle");
        _agent.speed = 0;
    }

    void SetWalk()
    {
        _anim.SetTrigger("Walk");
        _agent.speed = 0.5f;
    }

    void SetRun()
    {
        _anim.SetTrigger("Run");
        _agent.speed = 3;
    }

    void MoveToPoint(Vector3 point)
    {
        _agent.SetDestination(point);
    }

    void SetNextPoint()
    {
        // The int overload of Random.Range excludes its upper bound, so the index runs from 0 to
        // childCount - 1, and the same child can be picked twice in a row.
        point = PointsArray.GetChild(Random.Range(0, PointsArray.childCount));        

        MoveToPoint(point.position);
    }

    void LateUpdate()
    {
        if(Vector3.Distance(transform.position, point.position) < 2)
        {            
            SetNextPoint();            
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            SetRun();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {            
            SetWalk();
        }
    }
}
