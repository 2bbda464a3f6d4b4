using UnityEngine;

/// <summary>
/// On the barrier's sniff zone b_cube. moving_car enables it while a car stands in the zone and
/// opens the barrier once counter passes 30.
/// </summary>
public class SniffingCar : MonoBehaviour {

	public float counter;
	public bool isAudioPlaying;

	void OnTriggerStay(Collider col)
	{
		// Trigger messages reach disabled scripts too, so only the enabled zone counts.
		if (enabled && col.transform.tag == "Player") {
			// Grows by 4.5 per second, as boatStop and AnimControllor count.
			counter += 4.5f * Time.deltaTime;
			if (!isAudioPlaying) {
				GetComponent<AudioSource> ().Play ();
				isAudioPlaying = true;
			}
		}
	}
}
