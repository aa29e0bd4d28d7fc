/*
 * Collects the Transforms under this object into a static array that FlyCam follows, and draws
 * them as editor gizmos.
 */
using UnityEngine;

public class WaypointCam : MonoBehaviour {

	public static Transform[] waypoints;
	public Color WaypointsColor = new Color(1f, 0f, 0f, 1f);
	public bool draw = true;

	void Awake()
	{
		// GetComponentsInChildren also returns this object's own Transform, so that Transform is a
		// waypoint too.
		waypoints = gameObject.GetComponentsInChildren<Transform>();
	}

	void OnDrawGizmos() 
	{
		if (draw) {
			// Rebuilt on every gizmo draw so that edited children show up, and this also replaces
			// the static array.
			waypoints = gameObject.GetComponentsInChildren<Transform> ();
			foreach (Transform waypoint in waypoints) {
				Gizmos.color = WaypointsColor; 
				Gizmos.DrawSphere (waypoint.position, 1f);

				Gizmos.color = WaypointsColor; 
				Gizmos.DrawWireSphere (waypoint.position, 6f);
			}
		}
	}
}
