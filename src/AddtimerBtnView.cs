/*
 * Extends the level timer by 30 seconds with an interstitial ad. Update does this once, and pauses
 * the game, when the level is about to end.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddtimerBtnView : MonoBehaviour
{

    public static int timer;

    public GameObject VideoADTime;

    private int TimeCount;
    private bool TimeNearlyOver = false;

    void Start()
    {
        
    }

    public void AddBtnClick()
    {
        AndroidTool.single.Ad2Func();//插屏
        TimerScript.timeover += 30;
    }

    void Update()
    {

        TimeCount = (int)Time.timeSinceLevelLoad;
        timer = TimerScript.timeover;
        // With timeover at 60, this fires at 59 seconds. It raises timeover to 90 and sets
        // timeScale to 0, and the flag blocks any repeat.
        if (TimeCount >= timer-1)
        {
            if(!TimeNearlyOver)
            {
                Debug.Log("时间快结束了");
                AddBtnClick();
                Time.timeScale = 0;
                TimeNearlyOver = true;
            }
            
        }


    }



}
