/*
 * Leads this character to point once omega comes within 10 units of it, then keeps it at that
 * point and checks how far the player has fallen behind. When omega arrives, omega and GOAT are
 * retagged, the static isActiveMsgPanel is set and isAlphaReached latches. Beyond 20 units from
 * the player a message is shown, and beyond 30 units the game is flagged over.
 */
using UnityEngine;

public class followtheAlpha : MonoBehaviour {
	
	float distance;
	public GameObject player;
	public GameObject point;
	public GameObject omega;
	public float dis;
	public UnityEngine.UI.Text msg;
	public bool isLook;
	public bool isAlphaReached;
	bool isLookat;

	/// <summary>
	/// Static, so other scripts read it; it is set back to false each time Start runs.
	/// </summary>
	public static bool  isActiveMsgPanel;
	void Start () {
		isActiveMsgPanel = false;
		isLookat = false;
		isLook = false;
		if (!player) {
				player=GameObject.FindGameObjectWithTag("Player");
		} 
	}
	
	// Update is called once per frame
	void Update () {
		distance = (point.transform.position - omega.transform.position).magnitude;
		if (distance < 10) {
			omega.transform.tag = "Untagged";
			GameObject.Find("GOAT").transform.tag = "Enemy";
			isAlphaReached = true;
			isActiveMsgPanel = true;
			if(!GuiController.isPanelactive){
				player.transform.GetComponent<Animation>().Play ("Idled");
			}
			if(!isLookat){
				transform.GetComponent<Animation>().Play ("Walk");
				Vector3 direction = point.transform.position - transform.position;
				transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (direction), 3*Time.deltaTime);
				transform.position = transform.position + transform.forward * 1 * Time.deltaTime;
				transform.GetComponent<omegaWalking>().enabled = false;
			}
			dis = (point.transform.position - transform.position).magnitude;
			// Once within 3 units, isLookat latches and the walk-in block above stops for good.
			if (dis < 3) {
				transform.GetComponent<Animation>().Play ("Idled");
				isLookat = true;
			}
		}
		if (isAlphaReached) {
			dis = (point.transform.position - transform.position).magnitude;
			if (!isLook) {
				if(player.transform.GetComponent<Animation>().IsPlaying("Attack Jump")){
					transform.GetComponent<Animation> ().Play ("Attack");
				} else
				transform.GetComponent<Animation> ().Play ("Run");
				Vector3 direction = point.transform.position - transform.position;
				transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (direction), 3*Time.deltaTime);
				transform.position = transform.position + transform.forward * 3 * Time.deltaTime;
			}

			// Unlike isLookat, isLook clears again when the point is more than 3 units away, so
			// the run toward it resumes.
			if (dis < 3) {
				transform.GetComponent<Animation>().Play ("Idled");
				isLook = true;
			} else {
				isLook = false;
			}
		}
		if (isAlphaReached) {
			float playerDistance = (player.transform.position - transform.position).magnitude;
			// For example, at 25 units the message shows; at 31 units the game also ends.
			if (playerDistance > 20) {
				msg.text = "慢一点你的孩子跟不上你";
				msg.gameObject.SetActive (true);
				if (playerDistance > 30) {
					GuiController.gameOver = true;
				}
			} else {
				msg.gameObject.SetActive (false);
			}
		}
	}
}
