/*
 * Starts a four-step dialog the first time a Player-tagged collider enters this trigger. It hides
 * the controls and jump button, idles the player and runs showMsg. After the last dialog the
 * static isFollow is set for other scripts to read, the controls return, and Lion and ELEPHANT1
 * are retagged.
 */
using UnityEngine;
using System.Collections;

public class lionfollow : MonoBehaviour {
	
	public GameObject Player;
	public GameObject Lion;
	float distance;
	public static bool isFollow;
	public static bool alreadyFollow;
	bool isTrigger;
	public GameObject control;
	public GameObject jumpBtn;
	public GameObject ConPanel;
	public GameObject[] ConDialog;
	void Start () {
		isFollow = false;
		alreadyFollow = false;
		isTrigger = true;
		if (!Player) {
			Player=GameObject.FindGameObjectWithTag("Player");
		}

	}

	void  followWolf()
	{
	}
	
	// Update is called once per frame
	void Update () {

	}
	/// <summary>
	/// Shows ConDialog entries 0 to 3 one at a time for 2 seconds each, hiding the others, so
	/// ConDialog needs at least four entries; the hand-off happens after 8 seconds.
	/// </summary>
	IEnumerator showMsg()
	{
		for (int i=0; i<4; i++) {
			for(int j=0;j<4;j++)
			{
				if(j!=i)
				{
					ConDialog[j].SetActive(false);
				}
			}
			ConDialog[i].SetActive(true);
			yield return new WaitForSeconds(2);
			if(i==3)
			{
				isFollow=true;
				ConPanel.SetActive(false);   
				jumpBtn.SetActive(true);
        control.SetActive(true);
				Lion.transform.tag="Untagged";
				GameObject.Find("ELEPHANT1").transform.tag="Enemy";

			}
		}

	}
	void OnTriggerEnter(Collider col)
	{
		Debug.Log("col "+col.transform.tag);
			if (col.transform.tag == "Player"&&isTrigger) {
				if (!alreadyFollow) {
						jumpBtn.SetActive(false);
							control.SetActive(false);
							Player.transform.GetComponent<Animation> ().Play ("Idled");
							alreadyFollow = true;
							ConPanel.SetActive(true); 
							StartCoroutine("showMsg");
							isTrigger=false;
				}
			}

	}
}
