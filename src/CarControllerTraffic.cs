/*
 * Drives a traffic car around a looping chain of waypoints. Awake sets the centre of mass and
 * collects pathGroup's children in order. Each physics step steers the front wheels toward the
 * current waypoint, then drives or brakes the rear wheels based on measured speed; StopCar forces
 * braking.
 */
using UnityEngine;

public class CarControllerTraffic : MonoBehaviour
{
    //Public Variables
    public Vector3 centerOfMass;
    private Transform[] path;
    public Transform pathGroup;
    public WheelCollider wheelFL;
    public WheelCollider wheelFR;
    public WheelCollider wheelRL;
    public WheelCollider wheelRR;
    public int currentPathObj;
    public float currentSpeed;
    public bool StopCar;

    //Private Variables
    private Vector3 steerVector;
    private float newSteer;
    public float maxSteer = 80;
    private float distFromPath = 20f;
    public float maxTorque = 500f;
    public float topSpeed = 100f;
    private float decellarationSpeed = 10f;

    private void Awake()
    {
        GetComponent<Rigidbody>().centerOfMass = centerOfMass;
        GetPath();
    }



    void Start()
    {
        // Start overrides the inspector values, so the car runs at 100 torque and a top speed of
        // 50.
        maxTorque = 100f;
        topSpeed = 50;
    }

    void OnEnable()
    {
    }

    private void DecreaseTorque()
    {
        maxTorque = 500;
        topSpeed = 40;
    }
    private void GetPath()
    {
        // Child order sets waypoint order; an empty pathGroup gives an empty array.
        path = new Transform[pathGroup.childCount];
        for (int p = 0; p < path.Length; p++)
        {
            path[p] = pathGroup.GetChild(p);
        }
    }

    private void FixedUpdate()
    {
        GetSteer();
        Move();
    }

    private void GetSteer()
    {
        // The waypoint is moved to the car's own height so that only horizontal offset affects
        // steering; in local space, x is the sideways offset.
        steerVector = transform.InverseTransformPoint(new Vector3(path[currentPathObj].position.x, transform.position.y, path[currentPathObj].position.z));

        // x divided by magnitude is the sine of the bearing: a waypoint 5 to the right and 5 ahead
        // gives 0.707, so the steer angle is about 56.6° with maxSteer 80.
        newSteer = maxSteer * (steerVector.x / steerVector.magnitude);

        wheelFL.steerAngle = newSteer;
        wheelFR.steerAngle = newSteer;

        // Within 2 units the car moves on to the next waypoint and wraps to 0 after the last one,
        // so the route loops.
        if (steerVector.magnitude <= 2)
        {
            currentPathObj++;
            if (currentPathObj >= path.Length)
            {
                currentPathObj = 0;
            }
        }
    }

    private void Move()
    {
        // Speed comes from the rear-left wheel alone: radius 0.4 at 300 rpm gives
        // 6*0.4*300*60/1000 = 43.2, which rounds to 43.
        currentSpeed = 6 * wheelRL.radius * wheelRL.rpm * 60 / 1000;
        currentSpeed = Mathf.Round(currentSpeed);

        // At or below top speed and not stopped, torque is applied and the brakes are released;
        // otherwise the brakes are set to 1000.
        if (currentSpeed <= topSpeed && !StopCar)
        {
            wheelRL.motorTorque = maxTorque;
            wheelRR.motorTorque = maxTorque;

            wheelRL.brakeTorque = 0;
            wheelRR.brakeTorque = 0;
        }
        else
        {
            wheelRL.motorTorque = 0;
            wheelRR.motorTorque = 0;

            wheelRL.brakeTorque = 1000;
            wheelRR.brakeTorque = 1000;
        }
    }

}
