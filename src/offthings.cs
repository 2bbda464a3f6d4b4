using UnityEngine;

public class offthings : MonoBehaviour {
	public GameObject joystick;
	public GameObject radar;
	// Use this for initialization
	void OnEnable () {
		radar.SetActive (false);
		joystick.SetActive (false);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
