using UnityEngine;

public class GamePlayLoading : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // loadedLevelName must already be set to a scene in the build.
        Application.LoadLevelAsync(LevelSelection_Script.loadedLevelName);

    }
}
