using UnityEngine;

public class wolfWalk : MonoBehaviour {

    // Use this for initialization
	void Start ()
    {
        GetComponent<Animation>().CrossFade("Walk", 1.0f);
        // Moves 15 units along +x at a constant 0.5 units per second, so the trip takes about 30
        // seconds.
        iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.position.x + 15.0f, "easetype", iTween.EaseType.linear, "speed", 0.50f));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
