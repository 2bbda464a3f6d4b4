/*
 * Every 3 s, starting 0.1 s in, cross-fades the Animation over 1 s to one of four clips chosen at
 * random.
 */
using UnityEngine;

public class DogAnimations : MonoBehaviour {
	int rand;
	// Use this for initialization
	void Start () 
	{
		rand = Random.Range(0,4);
		InvokeRepeating("generateAnimation",0.1f,3);
	}
	void generateAnimation () 
	{
		// The integer Range excludes 4, so each value from 0 to 3 matches exactly one branch.
		rand = Random.Range(0,4);
	
		if(rand==0)
		{
			GetComponent<Animation>().CrossFade("idle1", 1);
		}
		else if(rand==1)
		{
			GetComponent<Animation>().CrossFade("Traping", 1);
		}
		else if(rand==2)
		{
			GetComponent<Animation>().CrossFade("Eating01", 1);
		}
		else if(rand==3)
		{
			GetComponent<Animation>().CrossFade("Fight Idle", 1);
		}
	}
}
