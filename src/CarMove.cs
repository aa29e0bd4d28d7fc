/*
 * Drives an object along a chain of waypoints and throws it aside when the player hits it. Awake
 * gathers the children of PointsParent in child order and aims at the one at index. Update then
 * steps toward that target at 10 units per second until StopCar is set. Each trigger tagged
 * Waypoint moves index on, and passing the last waypoint stops the object.
 */
using UnityEngine;

public class CarMove : MonoBehaviour
{
    GameObject [] Points;
    public GameObject PointsParent;
    Vector3 TargetPosition;
    [HideInInspector]
    public bool StopCar;

    GameObject playerObject;
    Transform playerTransform;
    GameObject carObject;
    GameObject carEffect;
    Transform carTransform;
    public int index;
    GameObject carEffectObject;

    void Awake()
    {
        GetPoints();
        // The target takes only x and z from the waypoint and keeps this object's own height, so
        // movement stays level; index must be below the child count here or the lookup throws.
        TargetPosition = new Vector3(Points[index].transform.position.x, transform.position.y, Points[index].transform.position.z);
    }

    void GetPoints()
    {
        Points = new GameObject[PointsParent.transform.childCount];
        for (int i = 0; i < PointsParent.transform.childCount; i++)
        {
            Points[i] = PointsParent.transform.GetChild(i).gameObject;
        }
    }

    void Start()
    {
        carEffect = (GameObject)Resources.Load("Effects/Fire2");
    }

    // Update is called once per frame
    void Update()
    {
        if (!StopCar)
        {
            transform.position = Vector3.MoveTowards(transform.position, TargetPosition, Time.deltaTime * 10);
        }
        
    }

    void AssignTarget()
    {
        // Example: with 3 waypoints and index 2, index becomes 3, StopCar is set and the target
        // stays on the last point.
        index++;
        if (index >= Points.Length)
        {
            StopCar = true;
        }
        
        if (index < Points.Length)
        {
            TargetPosition = new Vector3(Points[index].transform.position.x, transform.position.y, Points[index].transform.position.z);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Waypoint"))
        {
            AssignTarget();
        }
    }

    void OnCollisionEnter(Collision collide)
    {

        
        if (collide.gameObject.CompareTag("Player"))
        {
            carObject = gameObject;
            carTransform = carObject.transform;
            playerObject = collide.gameObject;
            playerTransform = playerObject.transform;
            carEffectObject = Instantiate<GameObject>(carEffect);
            carEffectObject.transform.position = carObject.transform.position;
            carEffectObject.transform.parent = carObject.transform;

            // The push is 180 upward plus 120 along the player's facing, so the car flies in the
            // direction the player was heading; the fire effect is parented first so it travels
            // with the car.
            carObject.GetComponent<Rigidbody>().AddForce(carTransform.up * 180 + playerTransform.forward * 120);
        }
            
    }
}
