using UnityEngine;

/// <summary>
/// The bomb's sniff zone, a trigger. The player entering it starts BombDisposeTimer's countdown.
/// </summary>
public class SniffingDetection : MonoBehaviour {

	public static bool timerStart;

	void Start () {
		// Static, so it is cleared for each level.
		timerStart = false;
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.transform.tag == "Player") {
			timerStart = true;
		}
	}
}
