/*
 * Has a survivor wait for help while the player stays in its trigger, then walk away and activate
 * the next survivor.
 */
using UnityEngine;

public class AnimControllor : MonoBehaviour {
	public GameObject nextServivor;
	public GameObject light;
	public float counter;
	Animator anim;
	// Use this for initialization
	void OnEnable()
	{
		counter = 0;
	}
	void OnDisable()
	{
		counter = 0;	
	}
	void Start () {
		anim = GetComponent <Animator>();
	}
	void OnTriggerExit(Collider collider) { 
		if (collider.transform.tag == "Player") {
			// Leaving the trigger resets progress, so the player must stay inside without a break;
			// enabling or disabling also resets it.
			counter = 0;
		}
	}
	void OnTriggerStay (Collider collider) {
	
		if (collider.transform.tag == "Player") {
			// Rising 4.5 per second, the counter passes 50 after about 11.1 seconds of contact.
			counter += 4.5f * Time.deltaTime;
			if (counter > 50) {
				gameObject.transform.tag = "served";
				gameObject.GetComponent<AudioSource> ().enabled = false;
				// Disabling the collider stops further OnTriggerStay calls, so this block runs
				// once.
				gameObject.GetComponent<BoxCollider> ().enabled = false;
				if (light != null) {
					light.SetActive (false);
				}
				anim.SetBool ("help", false);
				anim.SetBool ("walk", true);

				// iTween moves the object 1 unit along negative x at speed 2 and turns it to face
				// y = 180.
				iTween.MoveTo (gameObject, iTween.Hash (
					"x", gameObject.transform.position.x - 1f,
					"easetype", iTween.EaseType.linear,
					"speed", 2)
				);
				iTween.RotateTo (gameObject, iTween.Hash (
					"y", 180,
					"easetype", iTween.EaseType.linear)
				);

				if(nextServivor != null){
					nextServivor.SetActive (true);
				}
				else{
                    
                }
			}
		}
	}
}
