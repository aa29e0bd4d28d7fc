/*
 * Moves a traffic car around a looped path made of the children of path. It steers toward the
 * current waypoint in Update and pushes the Rigidbody forward in FixedUpdate. Contact with a
 * player, enemy, villain or other traffic car stops it until that collider leaves, and it disables
 * itself while off-screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrafficAI : MonoBehaviour
{

    public Transform path;
    public float speed;
    private GameObject temp;
    private List<Transform> waypoints;
    private Rigidbody attached_rigidbody;
    public int currentWaypointIndex;
    private RotateBehaviour[] wheelControllers;
    private bool isCarFront;
    public float rotationSmoothing = 1.0f;

    public bool active = true;
    // Use this for initialization
    void Start()
    {
        attached_rigidbody = GetComponent<Rigidbody>();
        wheelControllers = transform.GetComponentsInChildren<RotateBehaviour>();
        waypoints = new List<Transform>();
        // Waypoint order follows the children's sibling order under path.
        for (int i = 0; i < path.childCount; ++i)
            waypoints.Add(path.GetChild(i));
    }
    void Update()
    {
        if (active)
        {
            Vector3 relativePosition = waypoints[currentWaypointIndex].position - transform.position;
            Quaternion toRotation = Quaternion.LookRotation(relativePosition);
            // Lerping by deltaTime times rotationSmoothing eases the heading; at 60 fps with
            // smoothing 1, each frame closes about 1/60 of the remaining angle.
            transform.rotation = Quaternion.Lerp(transform.rotation, toRotation, Time.deltaTime * rotationSmoothing);
            if (Vector3.Distance(transform.position, waypoints[currentWaypointIndex].position) < 5.0f)
            {
                // Within 5 units the target moves on and wraps; with 4 waypoints, index 3 becomes
                // 0.
                currentWaypointIndex = (currentWaypointIndex + 1) % waypoints.Count;
            }
        }
    }

    void OnBecameInvisible()
    {
        // A disabled component gets neither Update nor FixedUpdate, so an unseen car stops moving.
        this.enabled = false;
    }
    void OnBecameVisible()
    {
        this.enabled = true;
    }
    void FixedUpdate()
    {
        if (active)
            attached_rigidbody.MovePosition(transform.position + transform.forward * speed * Time.deltaTime);
        else if (isCarFront)
        {
            attached_rigidbody.MovePosition(transform.position + transform.right * -0.5f * Time.deltaTime);

        }
    }

    void OnTriggerEnter(Collider collide)
    {
        if (collide.CompareTag("Player") || collide.CompareTag("SuperVillian")
            || collide.CompareTag("Enemy")
            || collide.CompareTag("TrafficCar"))
        {
            active = false;
        }
    }

    void OnTriggerExit(Collider collide)
    {
        if (collide.CompareTag("Player") || collide.CompareTag("Enemy") || collide.CompareTag("SuperVillian") || collide.CompareTag("TrafficCar"))
        {
            active = true;
            if (collide.CompareTag("TrafficCar"))
                isCarFront = false;

        }
    }





}
