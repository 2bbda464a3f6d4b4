/*
 * Runs the level's on-screen flow. Start resets the static state flags and reads SelectLevel from
 * PlayerPrefs to choose the objective message, joystick and power bars, then types the objective
 * out letter by letter. Other scripts raise the static pause, gameOver and missionComplete flags,
 * and Update polls them every frame through GameManager, which swaps panels, pays the win reward
 * and shows ads. Update also copies the typed text and score values into the Text fields each
 * frame. Buttons arrive through BtnController, which acts only on panels GameObject.Find can see
 * active, while Time.timeScale freezes or resumes play around the objective text, tips and pause
 * screen.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GuiController : MonoBehaviour
{
    /// <summary>
    /// Static so other scripts can set them; statics keep their values across scene loads, which is
    /// why Start resets all three.
    /// </summary>
    public static bool pause = false;
    public static bool gameOver = false;
    public static bool missionComplete = false;
    public GameObject giftPanel;

    public GameObject[] movejoystick;
    public GameObject[] powerBar;
    public GameObject Sound;
    public GameObject loadingPanel;
    public GameObject ObjectivePanel;
    public GameObject GamePlayPanel;
    public GameObject PausePanel;
    public GameObject GameOverPanel;
    public GameObject MissionCompletePanel;
    public GameObject jump;
    public GameObject AlphaMsg;
    public GameObject directionLight;
    public static bool isPanelactive = false;

    public GameObject Player;
    public string[] message = null;
    public Text objectiveText;
    public Text AlphaMsgText;
    public Text missionBonusText;
    public Text timeBonusText;
    public Text totalScoreText;
    public Text gameOverReasonText;
    /// <summary>
    /// Static text other scripts can set; Update writes it into gameOverReasonText every frame.
    /// </summary>
    public static string strGameOverReason = null;
    private bool isMissionCompleteApear = false;
    /// <summary>
    /// Added to TotalCoins once per won level in GameManager.
    /// </summary>
    public static int RewordCoin = 999;
    /// <summary>
    /// While true, Update re-enables the current joystick each frame; on level 8 it is cleared
    /// after the first such frame.
    /// </summary>
    public static bool findkutta = false;

    /// <summary>
    /// Seconds between typed letters; WaitForSeconds runs on scaled time, so both typing coroutines
    /// stall while Time.timeScale is 0.
    /// </summary>
    public float letterPause = .1f;
    public string messageAlpha = "";
    private string AlphaMsgCurrentWord = "";


    private string currentWord = "";

    /// <summary>
    /// Index into movejoystick chosen in Start: 0 for levels 0 and 1, 1 for every higher level.
    /// </summary>
    public static int joystickIndex;

    public GameObject TipsObj;
    public Text TipsText;
    public GameObject JumpVideoADPanel;
    public GameObject TipsBtn;
    public GameObject VideoADDouble;

    /// <summary>
    /// One-shot guards so the win reward and the game over ad run once, even though GameManager
    /// enters its branch again every frame.
    /// </summary>
    bool iswin = false;
    bool isfalse = false;

    /// <summary>
    /// Shows the tips panel and freezes play until closeText sets the time scale back to 1.
    /// </summary>
    public void OnTipsClick()
    {
        TipsObj.SetActive(true);
        AndroidTool.single.Ad2Func();
        Time.timeScale = 0;
    }
    public void closeText()
    {
        TipsObj.SetActive(false);
        Time.timeScale = 1;

    }


    void Start()
    {
        // Transform.Find also reaches inactive children, so JumpPanel is found even while hidden;
        // this replaces any inspector value.
        JumpVideoADPanel=GameObject.Find("Canvas").transform.Find("JumpPanel").gameObject;
        if (PlayerPrefs.GetInt("SelectLevel") != 3)
        {
            directionLight.SetActive(true);
        }
        isPanelactive = false;
        findkutta = false;
        // Only levels 4 and 6 show the power bars.
        if (PlayerPrefs.GetInt("SelectLevel") == 4 || PlayerPrefs.GetInt("SelectLevel") == 6)
        {
            for (int i = 0; i < powerBar.Length; i++)
            {
                powerBar[i].SetActive(true);
            }
        }
        // Clamps the saved level to 8 before message is indexed with it, so message needs an
        // entry for levels 0 to 8.
        if (PlayerPrefs.GetInt("SelectLevel") > 8)
        {
            PlayerPrefs.SetInt("SelectLevel", 8);
        }
        // The tips panel shows the same per-level text that TypeText later types into the
        // objective.
        TipsText.text = message[PlayerPrefs.GetInt("SelectLevel")];
        // Levels 0 and 1 use the first joystick and shrink the Player to half size; e.g. level 2
        // selects movejoystick[1] and keeps the Player's scale.
        if (PlayerPrefs.GetInt("SelectLevel") <= 1)
        {
            joystickIndex = 0;
            GameObject.FindGameObjectWithTag("Player").transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }
        else
        {
            joystickIndex = 1;
        }
        // Statics and Time.timeScale carry over from the previous scene, so they are cleared here
        // before the typing coroutine starts.
        Time.timeScale = 1;
        pause = false;
        gameOver = false;
        missionComplete = false;
        isMissionCompleteApear = false;
        // TypeText drives Time.timeScale until the Start button sets ActiveObjects.activewait.
        StartCoroutine(TypeText());
        PlayerPrefs.SetInt("missionComplete", 0);

    }

    /// <summary>
    /// Checks the flags in a fixed priority: pause, then game over, then mission complete, else
    /// normal play. If gameOver and missionComplete are both true, only the game over branch runs.
    /// </summary>
    void GameManager()
    {
        if (!Player)
        {
            // Looked up again by tag on every frame where the reference is missing.
            Player = GameObject.FindGameObjectWithTag("Player");
        }

        //Pause 
        if (pause)
        {
            PausePanel.SetActive(true);
            ObjectivePanel.SetActive(false);
            Sound.SetActive(false);
        }
        //Game Over
        else if (gameOver)
        {
            if (!isfalse)
            {
                AndroidTool.single.Ad2Func();//Show Ad

                isfalse = true;
            }
            findkutta = false;
            PausePanel.SetActive(false);
            ObjectivePanel.SetActive(false);
            GamePlayPanel.SetActive(false);
            GameOverPanel.SetActive(true);
            Debug.Log("失败了");
            movejoystick[joystickIndex].SetActive(false);
        }
        //Mission Complete
        else if (missionComplete)
        {
            if (!iswin)
            {
                AndroidTool.single.Ad2Func();
                //获取金币
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + RewordCoin);
                //解锁下一个关卡
                int currentLevel = PlayerPrefs.GetInt("SelectLevel", 0) + 1;
                // E.g. SelectLevel 3 writes Level4 = 1.
                PlayerPrefs.SetInt("Level" + currentLevel, 1);
                iswin = true;
            }
            movejoystick[joystickIndex].SetActive(false);
            PausePanel.SetActive(false);
            GamePlayPanel.SetActive(false);
            ObjectivePanel.SetActive(false);
            // Invoke uses scaled time; the panel appears 2.5 s after the win, and
            // MissionCompleteDialogueApear schedules another ad 3 s after that.
            if (!isMissionCompleteApear)
            {
                isMissionCompleteApear = true;
                Invoke("MissionCompleteDialogueApear", 2.5f);
            }
        }

        //Game in Progress
        else
        {
            // Sound is hidden while paused and shown again on any frame where no flag is set.
            Sound.SetActive(true);
        }

    }

    void MissionCompleteDialogueApear()
    {
        MissionCompletePanel.SetActive(true);
        Invoke("AdmobAds", 3);
    }

    void AdmobAds()
    {
        AndroidTool.single.Ad2Func();
    }

    //载入开始信息
    IEnumerator TypeTextMSg()
    {
        foreach (char letter in messageAlpha.ToCharArray())
        {
            AlphaMsgCurrentWord = AlphaMsgCurrentWord + letter;
            if (AlphaMsgCurrentWord.Length == messageAlpha.Length)
            {
                AlphaMsg.SetActive(false);
                followtheAlpha.isActiveMsgPanel = false;
                Debug.Log("disable alpha msg");

                GamePlayPanel.SetActive(true);
                movejoystick[joystickIndex].SetActive(true);
                findkutta = true;
                jump.SetActive(true);

            }
            else
            {

                // Keeps time running while letters remain, so the letterPause waits can elapse.
                Time.timeScale = 1;
            }
            yield return new WaitForSeconds(letterPause);
        }

    }
    /// <summary>
    /// Types the current level's message into currentWord, which Update shows in objectiveText.
    /// Until ActiveObjects.activewait is true, it sets the time scale on each letter: 1 while
    /// typing and 0 once the full text is shown. Play then waits for the Start button, which sets
    /// activewait and restores the time scale.
    /// </summary>
    IEnumerator TypeText()
    {
        foreach (char letter in message[PlayerPrefs.GetInt("SelectLevel")].ToCharArray())
        {
            currentWord = currentWord + letter;
            if (!ActiveObjects.activewait)
            {
                if (currentWord.Length == message[PlayerPrefs.GetInt("SelectLevel")].Length)
                {
                    Time.timeScale = 0;

                }
                else
                {
                    Time.timeScale = 1;
                }
            }

            yield return new WaitForSeconds(letterPause);
        }

    }

    void Update()
    {

        if (findkutta)
        {
            if (PlayerPrefs.GetInt("SelectLevel") == 8)
            {
                findkutta = false;
            }
            movejoystick[joystickIndex].SetActive(true);
        }
        // Another script raises followtheAlpha.isActiveMsgPanel; the static isPanelactive guard,
        // reset only in Start, lets the message sequence start once per scene load.
        if (followtheAlpha.isActiveMsgPanel)
        {
            if (!isPanelactive)
            {
                AlphaMsg.SetActive(true);
                GamePlayPanel.SetActive(false);
                movejoystick[joystickIndex].SetActive(false);
                jump.SetActive(false);
                findkutta = false;
                isPanelactive = true;
                StartCoroutine("TypeTextMSg");
            }
        }
        // Truncates the timer and scores 10 per second; e.g. 12.7 becomes 12 and shows 120.
        int time = (int)BombDisposeTimer.activationTime;
        objectiveText.text = currentWord;
        AlphaMsgText.text = AlphaMsgCurrentWord;
        timeBonusText.text = (time * 10) + "";
        missionBonusText.text = "" + MissionComplete.missionCompleteBonus;
        totalScoreText.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        gameOverReasonText.text = strGameOverReason;


        GameManager();
    }


    /// <summary>
    /// Advances SelectLevel, then unlocks the level after the new one; e.g. from 3 it stores
    /// SelectLevel 4 and writes Level5 = 1. It then sets loadedLevelName to GamePlay and shows
    /// loadingPanel.
    /// </summary>
    public void JumpCallBack()
    {
        Time.timeScale = 1;
        //解锁下一个关卡
        PlayerPrefs.SetInt("SelectLevel", PlayerPrefs.GetInt("SelectLevel") + 1);
        PlayerPrefs.SetInt("Level" + (PlayerPrefs.GetInt("SelectLevel") + 1), 1);
        LevelSelection_Script.loadedLevelName = "GamePlay";
        loadingPanel.SetActive(true);
    }
    /// <summary>
    /// Each panel block is tested on its own, and GameObject.Find returns only active objects, so a
    /// button name acts only while its panel is showing. Restart and Menu differ by panel: only the
    /// pause Restart shows an ad, and the game over Menu leaves the time scale unchanged.
    /// </summary>
    public void BtnController(string btnName)
    {
        if (GameObject.Find("GamePlayPanel"))
        {
            if (btnName == "Pause")
            {
                GamePlayPanel.SetActive(false);
                PausePanel.SetActive(true);
                findkutta = false;
                movejoystick[joystickIndex].SetActive(false);
                pause = true;
                Time.timeScale = 0;
                AndroidTool.single.Ad2Func();
            }
        }
        if (GameObject.Find("ObjectivePanel"))
        {
            if (btnName == "Start")
            {
                TipsBtn.SetActive(true);
                Time.timeScale = 1;
                // Setting activewait stops TypeText from changing the time scale again.
                ActiveObjects.activewait = true;
                findkutta = true;
                ObjectivePanel.SetActive(false);
                // Above level 0, Destination objects are unparented so they keep their world
                // position regardless of what they were attached to.
                if (PlayerPrefs.GetInt("SelectLevel") > 0)
                {
                    GameObject[] destination = GameObject.FindGameObjectsWithTag("Destination");
                    for (int i = 0; i < destination.Length; i++)
                    {
                        destination[i].transform.parent = null;
                    }
                }
            }
        }
        if (GameObject.Find("GameOverPanel"))
        {
            if (btnName == "Restart")
            {
                Time.timeScale = 1;
                LevelSelection_Script.loadedLevelName = "GamePlay";
                loadingPanel.SetActive(true);
            }
            else if (btnName == "Menu")
            {
                LevelSelection_Script.loadedLevelName = "Selection";
                loadingPanel.SetActive(true);
            }
        }

        if (GameObject.Find("PausePanel"))
        {
            if (btnName == "Resume")
            {
                pause = false;
                findkutta = true;
                GamePlayPanel.SetActive(true);
                PausePanel.SetActive(false);
                Time.timeScale = 1;
            }
            else if (btnName == "Restart")
            {
                Debug.Log("重新开始");
                Time.timeScale = 1;
                AndroidTool.single.Ad2Func();

                LevelSelection_Script.loadedLevelName = "GamePlay";
                loadingPanel.SetActive(true);
            }
            else if (btnName == "Menu")
            {
                Time.timeScale = 1;

                LevelSelection_Script.loadedLevelName = "Selection";
                loadingPanel.SetActive(true);
            }

        }

        if (GameObject.Find("MissionCompletePanel"))
        {
            if (btnName == "Next")
            {
                Time.timeScale = 1;
                // Next only increments SelectLevel; the reloaded scene's Start clamps it to 8.
                PlayerPrefs.SetInt("SelectLevel", PlayerPrefs.GetInt("SelectLevel") + 1);
                LevelSelection_Script.loadedLevelName = "GamePlay";
                loadingPanel.SetActive(true);
            }
            else if (btnName == "Menu")
            {
                LevelSelection_Script.loadedLevelName = "Selection";
                loadingPanel.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Timed variant of the closing step of TypeTextMSg: after 3 scaled seconds it hides the
    /// message panel and restores the gameplay controls, without setting findkutta.
    /// </summary>
    IEnumerator alphaMsgDisable()
    {

        yield return new WaitForSeconds(3);
        AlphaMsg.SetActive(false);
        followtheAlpha.isActiveMsgPanel = false;
        Debug.Log("disable alpha msg");
        GamePlayPanel.SetActive(true);
        movejoystick[joystickIndex].SetActive(true);
        jump.SetActive(true);


    }
}
