/*
 * Drives a lion that follows the player once lionfollow.isFollow is set, walking when near and
 * running when far. When it comes within 15 units of elephant1 it stops following and turns toward
 * the elephant. At 10 units it roars once, sets both elephants eating, silences them and marks the
 * mission complete.
 */
using UnityEngine;

public class lionFollowWolf : MonoBehaviour {

	public GameObject Player;
	public GameObject elephant1;
	public GameObject elephant;
	public GameObject cam;
	float distance;
	float dist;
	bool isMoveToElephant;
	bool isLionReached;
	public AudioClip audio; 
	void Start () {
		transform.GetComponent<Animation> ().Play ("roar");
		 // isLionReached guards the one-time roar and camera switch; isMoveToElephant is cleared
		 // near elephant1 to end following the player.
		 isLionReached = true;
		 isMoveToElephant = true;

	}
	
	// Update is called once per frame
	void Update () {
		dist = (transform.position - elephant1.transform.position).magnitude;
		distance = (transform.position - Player.transform.position).magnitude;
		// Between 3 and 10 units it walks at 3 units per second; at 3 or less it idles while still
		// turning to face the player.
		if (distance < 10 && isMoveToElephant) {
			 Vector3 direction = Player.transform.position - transform.position;
				transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (direction), 3*Time.deltaTime);
			if (lionfollow.isFollow && distance >3 ) {
				transform.GetComponent<Animation> ().Play ("walk");
				transform.GetComponent<AudioSource> ().Stop ();
				transform.position = transform.position + transform.forward * 3 * Time.deltaTime;
			} else if(distance <= 3){
				transform.GetComponent<Animation> ().Play ("Idled");
			}
		}
        // At 10 units or more it runs at 10 units per second to catch up.
        if (distance >= 10 && lionfollow.isFollow && isMoveToElephant)
        {
            transform.GetComponent<Animation>().Play("Run");
            Vector3 direction = Player.transform.position - transform.position;
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 3 * Time.deltaTime);
            transform.position = transform.position + transform.forward * 10 * Time.deltaTime;
        }
		// From 15 down to 10 units cam is active and the lion walks toward elephant1. In the first
		// frame below 10 units it roars and cam is turned off.
		if (dist < 15) {
			isMoveToElephant = false;
				if (isLionReached) {
					cam.SetActive(true);
					transform.GetComponent<Animation> ().Play ("walk");
				}
				Vector3 direction = elephant1.transform.position - transform.position;
				transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (direction), 3*Time.deltaTime);
				if (dist < 10) {
					if (isLionReached) {
						isLionReached = false;
						transform.GetComponent<Animation> ().Play ("roar");
						transform.GetComponent<AudioSource>().PlayOneShot(audio);
						cam.SetActive(false);
						elephant.GetComponent<Animation>().Play ("idleEat");
						elephant1.GetComponent<Animation>().Play ("idleEat");
					elephant.transform.GetComponent<AudioSource>().Stop();
					elephant1.transform.GetComponent<AudioSource>().Stop();
					 GuiController.missionComplete = true;
				
					}
				} else {
					transform.position = transform.position + transform.forward * 3 * Time.deltaTime;
				}
		}
		Debug.Log("distance"+dist);
	}
}
