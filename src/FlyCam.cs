/*
 * Flies this object through the WaypointCam waypoints in a loop. Each frame it turns smoothly
 * toward the current waypoint, moves forward along its own facing, and moves on to the next
 * waypoint once close enough.
 */
using UnityEngine;

public class FlyCam : MonoBehaviour {

	int currentWaypoint=0;
	
	public float rotateSpeed = 1;
	public float moveSpeed = 10;
	public float magnitudeMax = 10;
	
	void Update() 
	{
		if (WaypointCam.waypoints.Length > 0) {

			// Offset to the waypoint in this object's local space; its length is compared with
			// magnitudeMax below.
			Vector3 posWaypoint = transform.InverseTransformPoint(new Vector3(WaypointCam.waypoints[currentWaypoint].position.x,WaypointCam.waypoints[currentWaypoint].position.y,WaypointCam.waypoints[currentWaypoint].position.z));
			Vector3 waypointWorldPos = new Vector3(WaypointCam.waypoints[currentWaypoint].position.x,WaypointCam.waypoints[currentWaypoint].position.y,WaypointCam.waypoints[currentWaypoint].position.z);

			Quaternion targetRotation = Quaternion.LookRotation (waypointWorldPos - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, Time.deltaTime * rotateSpeed);

			Vector3 dir = transform.TransformDirection(Vector3.forward);
			// Movement follows the current facing rather than the waypoint direction, so the path
			// curves while the rotation catches up.
			transform.position += dir * moveSpeed * Time.deltaTime;
			if(posWaypoint.magnitude < magnitudeMax)
			{
				currentWaypoint++;
				// Wrapping to index zero makes the route repeat.
				if(currentWaypoint>=WaypointCam.waypoints.Length)
				{
					currentWaypoint=0;
				}
			}
		}
	}
}
