/*
 * Starts loading the scene named by LevelSelection_Script.loadedLevelName whenever this object is
 * enabled.
 */
using UnityEngine;

public class Loading : MonoBehaviour {

	void OnEnable () {
		Application.LoadLevelAsync (LevelSelection_Script.loadedLevelName);
	}
}
