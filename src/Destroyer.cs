/*
 * Destroys its own GameObject as soon as no camera renders it.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour {

	void OnBecameInvisible()
	{
		Destroy(this.gameObject);
	}
	
}
