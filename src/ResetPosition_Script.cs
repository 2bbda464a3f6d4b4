/*
 * Returns this rigidbody to where it started. A collision with the Player or with a Box to Box9
 * tag stops its motion at once, and five seconds later moves it back to its recorded start
 * position and rotation.
 */
using UnityEngine;
using System.Collections;

public class ResetPosition_Script : MonoBehaviour {

	private Vector3 initialPos;
	private Quaternion originalRotation;
	
	// Use this for initialization
	void Start () 
	{
		initialPos = transform.position;
		originalRotation = transform.rotation;
		Debug.Log("Initial Position :"+initialPos);
		Debug.Log("Initial Rotation :"+originalRotation);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	 
	void OnCollisionEnter( Collision collide)
	{
		// The Player test is separate from the Box chain, but a tag can match only one of them, so
		// each collision calls Reset once.
		if(collide.gameObject.tag == "Player")
		{
            Debug.Log("collied");
            Reset();
		}
		if(collide.gameObject.tag == "Box")
		{
			Reset();
		}
		else if(collide.gameObject.tag == "Box2")
		{
			Reset();
		}
		else if(collide.gameObject.tag == "Box3")
		{
			Reset();
		}
		else if(collide.gameObject.tag == "Box4")
		{
			Reset();
		}
		else if(collide.gameObject.tag == "Box5")
		{
			Reset();
		}
		else if(collide.gameObject.tag == "Box6")
		{
			Reset();
		}
		else if(collide.gameObject.tag == "Box7")
		{
			Reset();
		}
		else if(collide.gameObject.tag == "Box8")
		{
			Reset();
		}
		else if(collide.gameObject.tag == "Box9")
		{
			Reset();
		}
	}
	
	/// <summary>
	/// Every Reset starts its own coroutine, so several hits within five seconds each move the
	/// object back when their wait ends.
	/// </summary>
	IEnumerator RestartBall()
	{
		yield return new WaitForSeconds(5f);
		Debug.Log("in restart bal function");
		transform.position = initialPos;
		transform.rotation = originalRotation;
		Debug.Log("Initial Position After :" + initialPos);
		Debug.Log("Initial Rotation After :" + originalRotation);
		
	}
	
	public void Reset()
	{
		StartCoroutine(RestartBall());
		// Velocity is cleared at collision time, not at the teleport, so forces during the wait
		// can set it moving again before it jumps back.
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		Debug.Log("function called");
		
	}

}
