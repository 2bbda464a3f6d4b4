/*
 * Holds a joysticks array set in the Inspector; Start does nothing with it.
 */
using UnityEngine;

public class Activate_JoyStick : MonoBehaviour {

	public GameObject[] joysticks;
	void Start () {
	}

}
