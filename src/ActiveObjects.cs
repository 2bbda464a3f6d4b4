/*
 * Sets up a level from the saved "SelectLevel" index, then switches from an intro camera to the
 * player after a delay. Start uses that index to pick the active scene root, the player spawn and
 * the camera pose, and it sets the bomb timer for that level. Update waits for the static
 * activewait flag, which other code sets. It then runs startAfterDelay once. The playerPos,
 * initCamPos and startScene arrays must each have an entry at the saved index, which defaults to
 * 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class ActiveObjects : MonoBehaviour {
	public float delayTime;
	public GameObject[] startScene;
	public GameObject[] playerPos;
	public GameObject[] initCamPos;
	public GameObject initialCamera;
	public GameObject gamePlay;
	public GameObject player;
	/// <summary>
	/// Static, so it keeps its value across scene loads; Start clears it so a new level waits
	/// again.
	/// </summary>
	public static bool activewait=false;

	bool toggle;
	bool once;
	void Start () {

		SceneActivation ();
		initialCamera.SetActive (true);
		player.SetActive (false);
		activewait = false;

		// The same saved index selects the spawn here and the camera pose below; an index past the
		// end of either array throws.
		player.transform.position = playerPos[PlayerPrefs.GetInt("SelectLevel")].transform.position;
		player.transform.localRotation = playerPos[PlayerPrefs.GetInt("SelectLevel")].transform.localRotation;

		initialCamera.transform.position = initCamPos[PlayerPrefs.GetInt("SelectLevel")].transform.position;
		initialCamera.transform.localRotation = initCamPos[PlayerPrefs.GetInt("SelectLevel")].transform.localRotation;

		Debug.Log (playerPos[PlayerPrefs.GetInt("SelectLevel")].transform.name);

	}

	void Toggle()
	{
		toggle = !toggle;
		if (toggle)
		{
			player.transform.position = playerPos[PlayerPrefs.GetInt("SelectLevel")].transform.position;
			player.transform.localRotation = playerPos[PlayerPrefs.GetInt("SelectLevel")].transform.localRotation;

			// Index 2 is fixed here, unlike the else branch, which uses the saved level.
			initialCamera.transform.position= initCamPos[2].transform.position;
			initialCamera.transform.localRotation= initCamPos[2].transform.localRotation;
		}else{
			
			initialCamera.transform.position= initCamPos[PlayerPrefs.GetInt("SelectLevel")].transform.position;
			initialCamera.transform.localRotation= initCamPos[PlayerPrefs.GetInt("SelectLevel")].transform.localRotation;

		}
	}

	void Update()
	{
		if(activewait)
		{

			// once ensures startAfterDelay starts a single time while activewait stays true.
			if(!once)
			{
				// once is never cleared, so the switch happens at most once for this component.
				once = true;
				StartCoroutine("startAfterDelay");
			}

		}
	}
	/// <summary>
	/// Only the root matching the saved index stays active. Its index also sets
	/// BombDisposeTimer.activationTime, for example level 1 gives 130. An index above 11 leaves the
	/// earlier value in place.
	/// </summary>
	void SceneActivation()
	{
		for (int i = 0; i < startScene.Length; i++) {
			if(i==PlayerPrefs.GetInt("SelectLevel"))
			{
				startScene [i].SetActive (true);
				if (i == 0) 
				{
					BombDisposeTimer.activationTime = 35;
				}
				if (i == 1) {
					BombDisposeTimer.activationTime = 130;
				}
				if (i == 2) {
					BombDisposeTimer.activationTime = 50;
				}
				if (i == 3) {
					BombDisposeTimer.activationTime = 60;
				}
				if (i == 4) {
					BombDisposeTimer.activationTime = 50;
				}
				if (i == 5) {
					BombDisposeTimer.activationTime = 60;
				}
				if (i == 6) {
					BombDisposeTimer.activationTime = 75;
				}
				if (i == 7) {
					BombDisposeTimer.activationTime =90;
				}
				if (i == 8) {
					BombDisposeTimer.activationTime = 50;
				}
				if (i == 9) {
					BombDisposeTimer.activationTime = 100;
				}
				if (i == 10) {
					BombDisposeTimer.activationTime = 100;
				}
				if (i == 11) {
					BombDisposeTimer.activationTime = 100;
				}
			}
			else{
				startScene [i].SetActive (false);
			}
		}
	}
	IEnumerator  startAfterDelay()
	{
		// After delayTime seconds the intro camera turns off and the player and gameplay objects
		// turn on together.
		yield return new WaitForSeconds (delayTime);
		initialCamera.SetActive (false);
		player.SetActive (true);
		gamePlay.SetActive (true);

	}
}
