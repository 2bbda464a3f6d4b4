/*
 * Once runOmega.isRun is seen true, this latches into following Omega. It disables omegaWalking
 * and moves toward Omega at 3 units per second, even if isRun later turns false.
 */
using UnityEngine;

public class followOmega : MonoBehaviour {

	public GameObject Omega;
	bool isChildRun;

	void Start () {
		isChildRun = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(runOmega.isRun){
			isChildRun = true;
		}
		if (isChildRun) {
			transform.GetComponent<omegaWalking> ().enabled = false;
			Vector3 direction = Omega.transform.position - transform.position;
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (direction), 3*Time.deltaTime);
			transform.position = transform.position + transform.forward * 3 * Time.deltaTime;
		}
	}
}
