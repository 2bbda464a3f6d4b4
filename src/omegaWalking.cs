/*
 * Walks the object around a closed loop of four waypoints, target1 to target4. Each frame it turns
 * toward the current waypoint and steps along its own forward axis until it is within 1 unit, then
 * moves currentTarget on, wrapping from 4 back to 1.
 */
using UnityEngine;
//转头:4个物体拖到面板的target1到target4，设置角色的speed，设置转头的速度（系数*Time.deltaTime，3f*Time.deltaTime）
public class omegaWalking : MonoBehaviour {
	
	public GameObject target1;
	public GameObject target2;
	public GameObject target3;
	public GameObject target4;
	int currentTarget;
	float distance;
	public float speed;
	
	void Start () {
		// A speed of zero from the Inspector falls back to 3 units per second.
		if (speed == 0)
		{speed=3f;}
		currentTarget=1;
		distance=0;
	}
	
	// Update is called once per frame
	void Update () {
		if(currentTarget==1)
		{
			distance=(target1.transform.position-transform.position).magnitude;
			if(distance>=1f)
			{
				var rotation = Quaternion.LookRotation(target1.transform.position - transform.position);
				// Slerp by 3 × deltaTime closes a share of the remaining angle each frame, about
				// 5% at 60 fps, so the turn eases in rather than snapping.
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 3f*Time.deltaTime);
				transform.position+= transform.forward * speed * Time.deltaTime;
			}
			else{currentTarget=2;}
		}
		// These are plain ifs in order, so a newly chosen waypoint is already steered toward in
		// the same frame; only the wrap from 4 to 1 waits for the next frame.
		if(currentTarget==2)
		{
			distance=(target2.transform.position-transform.position).magnitude;
			if(distance>=1f)
			{
				var rotation = Quaternion.LookRotation(target2.transform.position - transform.position);
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 3f * Time.deltaTime);
				transform.position+= transform.forward * speed * Time.deltaTime;
			}
			else{currentTarget=3;}
		}
		if(currentTarget==3)
		{
			distance=(target3.transform.position-transform.position).magnitude;
			if(distance>=1f)
			{
				var rotation = Quaternion.LookRotation(target3.transform.position - transform.position);
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 3f*Time.deltaTime);
				transform.position+= transform.forward * speed * Time.deltaTime;
			}
			else{currentTarget=4;}
		}
		if(currentTarget==4)
		{
			distance=(target4.transform.position-transform.position).magnitude;
			if(distance>=1f)
			{
				var rotation = Quaternion.LookRotation(target4.transform.position - transform.position);
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 3f*Time.deltaTime);
				transform.position+= transform.forward * speed * Time.deltaTime;
			}
			else{currentTarget=1;}
		}
	}
}
