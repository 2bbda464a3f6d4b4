/*
 * Publishes this object's Transform and those of its children as a static waypoint list read by
 * FlyCam, and draws each one as gizmo spheres in the editor.
 */
using UnityEngine;

public class WaypointCam : MonoBehaviour 
{
	public static Transform[] waypoints;
	public bool  draw = true;
	public Color WaypointsColor = new Color(1.0f,0.0f,0.0f,1.0f);

	//------------
	void Awake ()
	{
		// The list includes this object's own Transform, so the parent's position also counts as a
		// waypoint.
		waypoints = gameObject.GetComponentsInChildren<Transform>();
	}
	
	//------------
	void OnDrawGizmos ()
	{
		if(draw == true)
		{
			waypoints = gameObject.GetComponentsInChildren<Transform>();
			foreach(Transform pos in waypoints)
			{
				Gizmos.color = WaypointsColor;
				Gizmos.DrawSphere(pos.position, 1);
				Gizmos.color = WaypointsColor;
				Gizmos.DrawWireSphere(pos.position, 6);
			}
		}
	}
}
