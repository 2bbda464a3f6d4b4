/*
 * Shows the seconds left in a 60-second round and, once time since level load reaches that limit,
 * activates MissionOver and sets the time scale to 0.
 */
using UnityEngine;
using UnityEngine.UI;
public class TimerScript : MonoBehaviour {

    public static TimerScript instance;
    int TimeCount;
    public Text ShowTimeText;
    public static int timeover;
    public GameObject MissionOver;
    // Use this for initialization
    void Start () {
        instance = this;
        Time.timeScale = 1;
        timeover = 60;
        Debug.Log ("游戏时长="+ timeover);
    }
	
	// Update is called once per frame
	void Update () {
        
        // The cast truncates, so at 59.7 seconds the text shows 60 - 59 = 1.
        TimeCount = (int)Time.timeSinceLevelLoad;
        ShowTimeText.text = (timeover - TimeCount) + "";


        if (TimeCount >= timeover)
        {
            Debug.Log("asndsad");
            MissionOver.SetActive(true);
            Time.timeScale = 0;
        }
    }
}
