/*
 * Makes a wolf turn toward the player and attack within 5 units. It also lowers a power value when
 * the player touches it during an "Attack Jump".
 */
using UnityEngine;
using System.Collections;

public class AlphaWolfsAttack : MonoBehaviour {
	int power;
	public GameObject player;
	float distance;
	public bool isAttack;

	// Use this for initialization
	void Start () {
		isAttack = false;
		power = 100;
		if (!player) {
			player = GameObject.Find ("Player");
		}
	}
	IEnumerator fighting() {
		// The integer Range excludes its upper bound, so random is 1 or 2, picking either attack
		// clip with equal odds.
		int random = Random.Range (1, 3);
		if (random == 1) {
			transform.GetComponent<Animation> ().Play ("Attack");
		} else if (random == 2) {
			transform.GetComponent<Animation> ().Play ("Attack Jump");
		}
		// isAttack stays true for the 2-second wait, so Update starts no new attack until the clip
		// returns to "Idled".
		isAttack = true;
		yield return new WaitForSeconds (2);
		isAttack = false;
		transform.GetComponent<Animation> ().Play ("Idled");
	}
	// Update is called once per frame
	void Update () {
		float distance = (player.transform.position - transform.position).magnitude;

		if (distance < 5) {
			if(!isAttack) {
				StartCoroutine ("fighting");
			}
		}

		//set the wolf to face the player when he is attacking
		Vector3 dir = player.transform.position - transform.position;
		// Slerp at 3 * deltaTime turns the wolf gradually toward the player every frame, whether
		// or not it is attacking.
		transform.rotation = Quaternion.Slerp (transform.rotation,
			Quaternion.LookRotation (dir),
			3 * Time.deltaTime);
	}
	void OnTriggerEnter(Collider colider){
		if (colider.transform.tag == "Player") {
			Debug.Log ("player colider " + colider.transform.tag);
			// The check is on the colliding player's Animation, not the wolf's, so power drops 5
			// only while the player's own "Attack Jump" plays.
			if(colider.transform.GetComponent<Animation> ().IsPlaying ("Attack Jump")) {
				Debug.Log ("isAnimation is playing " + colider.transform.tag);
				power -= 5;
				Debug.Log ("power = " + power);
			}
		}
	}
}
