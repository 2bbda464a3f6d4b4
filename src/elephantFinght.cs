/*
 * Walks this elephant toward otherElephant at one unit per second, turning smoothly, until it is
 * within 5 units. A collider named ELEPHANT1 entering its trigger stops the approach and plays the
 * tusk combo attack on both elephants.
 */
using UnityEngine;

public class elephantFinght : MonoBehaviour {

	public GameObject otherElephant;
	/// <summary>
	/// Set by the trigger and never cleared, so the walk does not resume.
	/// </summary>
	bool isTrigger;
	void Start () {
		isTrigger = false;
		 
	}
	
	// Update is called once per frame
	void Update () {
		 float distance = (transform.position - otherElephant.transform.position).magnitude;
		if (distance>5) {
			if (!isTrigger) {
				transform.GetComponent<Animation> ().Play ("walk");
				Vector3 direction = otherElephant.transform.position - transform.position;
				transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (direction), 3 * Time.deltaTime);
				transform.position = transform.position + transform.forward * 1 * Time.deltaTime;
			} 
		}
	}
	void OnTriggerEnter(Collider  col)
	{
		if(col.transform.name=="ELEPHANT1"){
			isTrigger = true;
			col.transform.GetComponent<Animation>().Play ("TuskComboAttack");
			transform.GetComponent<Animation>().Play ("TuskComboAttack");
		}
	}
}
