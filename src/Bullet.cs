using UnityEngine;

public class Bullet : MonoBehaviour {
	float startTime;
	// Use this for initialization
	void Start () 
	{
		startTime = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Lifetime uses unscaled real time but movement uses scaled deltaTime: 0.8 units per
		// second, for 2 seconds.
		if (Time.realtimeSinceStartup - startTime < 2)
		{
			transform.Translate (new Vector3(0.0f,0.0f,1.0f) * 0.8f * Time.deltaTime);
		}
		else
		{
			Destroy (gameObject);
		}
	}
}
