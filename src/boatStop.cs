/*
 * Accumulates counter at 4.5 per second while a Player-tagged collider stays in this trigger,
 * resetting on enable and disable.
 */
using UnityEngine;


public class boatStop : MonoBehaviour
{
	public	float	counter;

	void	OnEnable()
	{
		this.counter = 0;
	}

	void	OnDisable()
	{
		this.counter = 0;
	}

	void OnTriggerStay(Collider col)
	{
		if (col.transform.tag == "Player")
		{
			this.counter += 4.5f * Time.deltaTime;
			if (counter > 30) {
			}
		}
	}
}
