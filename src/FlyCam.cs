/*
 * Flies this object forward at a fixed speed while steering toward the current entry of
 * WaypointCam's shared waypoint list. When within magnitudeMax of it, it moves to the next entry,
 * wrapping to the first.
 */
using UnityEngine;

public class FlyCam : MonoBehaviour {

	int currentWaypoint = 0;

	public float rotateSpeed = 1.0f;
	public float moveSpeed = 10.0f;
	public float magnitudeMax = 10.0f;//Set an area around the Waypoint

	void Update () {

		if(WaypointCam.waypoints.Length > 0) {

			// Goal is the waypoint in this object's local space; only its length is used, as the
			// distance in local units.
			Vector3 goal = transform.InverseTransformPoint(WaypointCam.waypoints[currentWaypoint].position);

			Vector3 waypoint = WaypointCam.waypoints[currentWaypoint].position;
			Quaternion rotation = Quaternion.LookRotation(waypoint - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotateSpeed);

			Vector3 moveForward = transform.TransformDirection(Vector3.forward);
			transform.position += moveForward * moveSpeed * Time.deltaTime;

			if(goal.magnitude < magnitudeMax)
			{
				currentWaypoint ++;
				if(currentWaypoint >= WaypointCam.waypoints.Length)
				{
					currentWaypoint = 0;
				}
			}
		}
	}
}
