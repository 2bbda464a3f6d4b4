/*
 * Runs a scripted checkpoint queue of cars with iTween. In Start each car rolls 15 units along
 * axis. While b_cube stays in car1's or car2's trigger, its SniffingCar is enabled. Once the
 * counter passes 30, the b_move barriers rotate up and that car drives 150 units away and is
 * deactivated. When d_cube touches a car, the barriers lower and the cars behind advance 15 units.
 */
using UnityEngine;
using System.Collections;

public class moving_car : MonoBehaviour {

	/// <summary>
	/// axis must be x, y or z to choose which position component every move offsets; any other
	/// value makes all moves skip.
	/// </summary>
	public string axis;
	/// <summary>
	/// b_axis chooses the barrier rotation component: raised to angle, lowered to 0.
	/// </summary>
	public string b_axis;
	public float angle;
	/// <summary>
	/// These flags keep each release to a single run, because OnTriggerStay fires on every physics
	/// step.
	/// </summary>
	public bool isCar1_Passed;
	public bool isCar2_Passed;
	/// <summary>
	/// Holds only the car most recently passed to driveAway, and destroyCar deactivates that car.
	/// </summary>
	GameObject passingCar; 
	/// <summary>
	/// Guard the d_cube handling so car1 and car2 each run it once.
	/// </summary>
	bool playOnce1=false;
	bool playOnce2 = false;
	void OnTriggerStay (Collider  collision )
	{
		if (collision.gameObject.name == "b_cube") {
				
			Debug.Log("enter in collision");
		
				if(this.gameObject.name=="car1")
			 	{
				if(collision.gameObject.GetComponent<SniffingCar>())
				{
					collision.gameObject.GetComponent<SniffingCar>().enabled=true;
				}
					// Above 30 the barriers rise, this car leaves after 2 seconds, and the sniffer
					// is reset and disabled for the next car.
					if(collision.gameObject.GetComponent<SniffingCar>().counter>30&&(!isCar1_Passed))
					{
						Debug.Log(collision.gameObject.GetComponent<SniffingCar>().counter);
							isCar1_Passed = true;
							berrierMoveUP(b_axis,angle);
							StartCoroutine(driveAway(GameObject.Find("car1")));
							collision.gameObject.GetComponent<SniffingCar>().counter=0;
							collision.gameObject.GetComponent<SniffingCar>().isAudioPlaying=false;
							collision.gameObject.GetComponent<SniffingCar>().enabled = false;
					}
			}
			if(this.gameObject.name=="car2")
			{			
				if(collision.gameObject.GetComponent<SniffingCar>())
				{
					collision.gameObject.GetComponent<SniffingCar>().enabled=true;
				}
				if(collision.gameObject.GetComponent<SniffingCar>().counter>30&&(!isCar2_Passed))
			{
					isCar2_Passed = true;
					berrierMoveUP(b_axis,angle);
						StartCoroutine(driveAway(GameObject.Find("car2")));
						collision.gameObject.GetComponent<SniffingCar>().isAudioPlaying=false;
				        collision.gameObject.GetComponent<SniffingCar>().counter=0;
						collision.gameObject.GetComponent<SniffingCar>().enabled = false;
				}
			}
				
		}

		if (collision.gameObject.name == "d_cube") {
			// car1 at d_cube lowers the barriers and moves car2 and car3 up 15 units.
			if(this.gameObject.name=="car1")
			{
				if(!playOnce1)
				{
					playOnce1=true;
					berrierMoveDown(b_axis);
					StartCoroutine(moveForward(GameObject.Find("car2")));
					StartCoroutine(moveForward(GameObject.Find("car3")));
				}
			} 
			 // car2 at d_cube lowers the barriers, moves car3 up, sends car2 off and destroys
			 // b_cube.
			 if(this.gameObject.name=="car2")
			{
				if(!playOnce2)
				{
					playOnce2=true;
					berrierMoveDown(b_axis);
					StartCoroutine(moveForward(GameObject.Find("car3")));
					StartCoroutine(driveAway(GameObject.Find("car2")));
				}
				GameObject.Destroy(GameObject.Find("b_cube"));
				
			}
			
		}
	}
	/// <summary>
	/// Rotates every b_move-tagged object back to 0 on the b_axis component; an unknown bx leaves
	/// them unchanged.
	/// </summary>
	void berrierMoveDown(string bx)
	{
		GameObject[] g = GameObject.FindGameObjectsWithTag ("b_move");
		switch (bx) {
			case "x" :
			for(int i =0;i<g.Length;i++)
				{
					iTween.RotateTo(g[i],iTween.Hash("x",0f,"easetype",iTween.EaseType.linear));
				}
				break;
			case "y" :
			for(int i =0;i<g.Length;i++)
				{
					iTween.RotateTo(g[i],iTween.Hash("y",0f,"easetype",iTween.EaseType.linear));
				}
				break;
			case "z" :
			for(int i =0;i<g.Length;i++)
				{
					iTween.RotateTo(g[i],iTween.Hash("z",0f,"easetype",iTween.EaseType.linear));
				}
				break;
			default :
			    break;
		}
	}
	/// <summary>
	/// For example, with b_axis "y" and angle 90, each barrier's y rotation goes to 90.
	/// </summary>
	void berrierMoveUP(string bx,float a)
	{
		GameObject[] g = GameObject.FindGameObjectsWithTag ("b_move");
		switch (bx) {
		case "x" :
			for(int i =0;i<g.Length;i++)
			{
				iTween.RotateTo(g[i],iTween.Hash("x",a,"easetype",iTween.EaseType.linear));
			}
			break;
		case "y" :
			for(int i =0;i<g.Length;i++)
			{
				iTween.RotateTo(g[i],iTween.Hash("y",a,"easetype",iTween.EaseType.linear));
			}
			break;
		case "z" :
			for(int i =0;i<g.Length;i++)
			{
				iTween.RotateTo(g[i],iTween.Hash("z",a,"easetype",iTween.EaseType.linear));
			}
			break;
		default :
			break;
		}
	}
	/// <summary>
	/// For example, with axis "z" a car at z = 40 moves to z = 55.
	/// </summary>
	void Start () {
		switch (axis) {
			case "x" :
				iTween.MoveTo(gameObject, iTween.Hash("x",gameObject.transform.position.x+15,"easetype",iTween.EaseType.linear));
				break;
			case "y" :
			       iTween.MoveTo(gameObject, iTween.Hash("y",gameObject.transform.position.y+15,"easetype",iTween.EaseType.linear));
				break;
			case "z" :
				iTween.MoveTo(gameObject, iTween.Hash("z",gameObject.transform.position.z+15,"easetype",iTween.EaseType.linear));
				break;
			default :
				break;
		}
		// GameObject.Find returns null when Model_Badguy is absent, so the object must exist; its
		// EnemyAI is disabled.
		if (GameObject.Find ("Model_Badguy").GetComponent<EnemyAI>()) {
						GameObject.Find ("Model_Badguy").GetComponent<EnemyAI> ().enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Waits 2 seconds, stores the car for destroyCar, then moves it 150 units at iTween speed 10,
	/// about 15 seconds, with destroyCar on this object as the completion callback.
	/// </summary>
	IEnumerator driveAway(GameObject car)
	{
		Debug.Log ("ienumerator");
		yield return new WaitForSeconds (2);
		setObject (car);
		switch (axis) {
			case "x":
				iTween.MoveTo (car, iTween.Hash ("x", car.transform.position.x + 150, "speed", 10f,"oncomplete","destroyCar","oncompletetarget",this.gameObject,"easetype",iTween.EaseType.linear));
				Debug.Log ("ienumerator x");
				break;
			case "y":
				iTween.MoveTo (car, iTween.Hash ("y", car.transform.position.y + 150, "speed", 10f,"oncomplete","destroyCar","oncompletetarget",this.gameObject,"easetype",iTween.EaseType.linear));
				Debug.Log ("ienumerator y");
				break;
			case "z":
				iTween.MoveTo (car, iTween.Hash ("z", car.transform.position.z + 150, "speed", 10f,"oncomplete","destroyCar","oncompletetarget",this.gameObject,"easetype",iTween.EaseType.linear));
				Debug.Log ("ienumerator z");
				break;
			default:
				break;
		}
	}
	/// <summary>
	/// Starts a 15-unit linear move along axis, then pauses 4 seconds before ending.
	/// </summary>
	IEnumerator moveForward(GameObject car)
	{
		switch (axis) {
			case "x":
				iTween.MoveTo (car, iTween.Hash ("x", car.transform.position.x + 15,"easetype",iTween.EaseType.linear)); 
				Debug.Log ("ienumerator x");
				break;
			case "y":
				iTween.MoveTo (car, iTween.Hash ("y", car.transform.position.y + 15,"easetype",iTween.EaseType.linear));
				Debug.Log ("ienumerator y");
				break;
			case "z":
				iTween.MoveTo (car, iTween.Hash ("z", car.transform.position.z + 15,"easetype",iTween.EaseType.linear));
				Debug.Log ("ienumerator z");
				break;
			default:
				break;
		}
		yield return new WaitForSeconds (4);

	}
	 void setObject(GameObject car)
	{
			passingCar = car;
	}
	GameObject getObject()
	{
		return passingCar;
	}
	void destroyCar()
	{
		getObject ().SetActive (false);
	}
	void Awake()
	{

	}
	/// <summary>
	/// Disables SniffingCar when b_cube leaves; OnTriggerStay enables it again on re-entry.
	/// </summary>
	void OnTriggerExit(Collider collision)
	{
		if (collision.gameObject.name == "b_cube") {
			
			Debug.Log("enter in Exit");
			
			if(this.gameObject.name=="car1")
			{
				if(collision.gameObject.GetComponent<SniffingCar>())
				{
					collision.gameObject.GetComponent<SniffingCar>().enabled=false;
				}
			}
			if(this.gameObject.name=="car2")
			{			
				if(collision.gameObject.GetComponent<SniffingCar>())
				{
					collision.gameObject.GetComponent<SniffingCar>().enabled=false;
				}
			}
			
		}

	}
}
