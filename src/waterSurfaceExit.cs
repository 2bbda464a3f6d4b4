/*
 * Shows every object in water while a collider tagged Player is inside this trigger and hides them
 * all when it leaves; other colliders change nothing. Every exit of any collider is logged before
 * the tag check.
 */
using UnityEngine;

public class waterSurfaceExit : MonoBehaviour {

    public GameObject[] water;

    void OnTriggerExit(Collider collider)
    {
		Debug.Log("on trigger Exit");
        if (collider.tag == "Player")
        {
		Debug.Log("player exit from collider");
           
                           for (int i = 0; i < water.Length; i++)
                               {
                                   water[i].SetActive(false);
                               }
        }
    }

    void OnTriggerEnter(Collider collider)
    {
      if (collider.tag == "Player")
        {
		Debug.Log("on trigger Enterasd");
            {

                for (int i = 0; i < water.Length; i++)
                {
                    water[i].SetActive(true);
                }
            }

        }
    }


	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
