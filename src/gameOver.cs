using UnityEngine;

public class gameOver : MonoBehaviour {

	/// <summary>
	/// Entering with the player sets mission complete, not game over.
	/// </summary>
	void OnTriggerEnter(Collider c)
	{
		if(c.transform.tag=="Player")
		{
			GuiController.missionComplete=true;
		}
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
