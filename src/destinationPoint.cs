/*
 * Sends this creature running straight to destination once a Player-tagged object comes within 15
 * units. The distance is measured only while GuiController.findkutta is set. It first disables
 * EnemyAI and NavMeshAgent so they stop steering, then ends the game on arrival. Each frame it
 * also snaps its height to the active terrain.
 */
using UnityEngine;
using UnityEngine.AI;

public class destinationPoint : MonoBehaviour {
	public GameObject destination;
	int number;
	NavMeshAgent agent;
	float distance;
	float dis;
	public float speed;
	void OnTriggerEnter(Collider col)
	{
		Debug.Log("stop runing  " + col.name);
	}

	// Use this for initialization
	void Start () {
		agent=GetComponent<NavMeshAgent>();
		if(GameObject.Find("WolfPlayer"))
		{
			GameObject.Find("WolfPlayer").transform.localScale=new Vector3(1,1,1);
		}
		// Starting far out of range keeps the chase off until a real distance has been measured.
		dis = 999;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = transform.position;
		transform.position = new Vector3(pos.x,Terrain.activeTerrain.SampleHeight(pos),pos.z);
		if (GameObject.FindGameObjectWithTag ("Player")) {
				if (GuiController.findkutta) {
					dis = (GameObject.FindGameObjectWithTag ("Player").transform.position - gameObject.transform.position).magnitude;
			
				}
		
		}
		// dis is only refreshed while findkutta is true, so otherwise its last value keeps
		// deciding whether the chase runs.
		if (dis < 15) {
			gameObject.GetComponent<EnemyAI> ().enabled = false;
			gameObject.GetComponent<NavMeshAgent> ().enabled = false;
			distance = (destination.transform.position - transform.position).magnitude;
			// Within 2 units of destination the run stops and the game is flagged over.
			if (distance >=2) {
				Vector3 direction = destination.transform.position - transform.position;
				transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (direction), 3*Time.deltaTime);
				transform.position = transform.position + transform.forward * speed * Time.deltaTime;
				transform.GetComponent<Animation> ().Play ("run");
			} else {
				GuiController.gameOver = true;
			}
		}
		
	}
}
