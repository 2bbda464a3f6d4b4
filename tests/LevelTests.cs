/*
 * Runs whole levels of the GamePlay scene. Tests press Canvas buttons through BtnController and
 * check panels, Time.timeScale, coin and unlock prefs, the countdown, and how often ad calls were
 * made, counted by Asked. Play(level) is the shared path: store SelectLevel, load, let the
 * objective finish, press Start and wait past the player's spawn delay. SelectLevel is one below
 * the level shown, so 0 plays Level 1 and 1 loads Level2.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : World
{
    /// <summary>
    /// Reads the Text component on the named object.
    /// </summary>
    static string Text(string name) => Find(name).GetComponent<Text>().text;
    /// <summary>
    /// Sends a button name to the Canvas's BtnController, as a button press would.
    /// </summary>
    static void Button(string name) => Send("Canvas", "BtnController", name);

    /// <summary>
    /// The 3 s let the objective finish typing, since the next tests show it complete by 2.5 s. The
    /// 2.1 s pass the player's 2 s spawn delay.
    /// </summary>
    static void Play(int level)
    {
        PlayerPrefs.SetInt("SelectLevel", level);
        Load("GamePlay");
        Host.Run(3);
        Button("Start");
        Host.Run(2.1f);
    }

    [Fact]
    public void OnlyTheChosenLevelStartsAndThePlayerComesOnAfterTheDelay()
    {
        PlayerPrefs.SetInt("SelectLevel", 1);
        Load("GamePlay");
        // With SelectLevel 1, only Level2 of Level1 to Level12 may exist, and its bomb timer is
        // 130.
        Assert.Equal(new[] { "Level2" }, Enumerable.Range(1, 12).Select(i => "Level" + i).Where(n => Find(n) != null));
        Assert.Equal(130, BombDisposeTimer.activationTime);
        Assert.Equal(new Vector3(100, 5, -10), Find("InitialCamera").transform.position);
        Host.Run(3);
        Button("Start");
        // At 1.9 s after Start there is no player yet. By 2.1 s it is at (100, 0, 0) and the
        // initial camera is gone.
        Host.Run(1.9f);
        Assert.Null(Find("Player"));
        Host.Run(0.2f);
        Assert.Null(Find("InitialCamera"));
        Assert.Equal(new Vector3(100, 0, 0), Find("Player").transform.position);
        Assert.NotNull(Find("GamePlayPanel"));
    }

    [Fact]
    public void TheObjectiveTypesAndTimeFreezesOnItsLastLetterUntilStart()
    {
        Load("GamePlay");
        // After 0.5 s only 4 to 7 letters have been typed, a prefix of the objective, with time
        // still running.
        Host.Run(0.5f);
        string typed = Text("ObjectiveText");
        Assert.InRange(typed.Length, 4, 7);
        Assert.StartsWith(typed, "Level 1: find the bomb.");
        Assert.Equal(1, Time.timeScale);
        // Once the last letter is in, time is frozen at 0 until Start restores 1.
        Host.Run(2);
        Assert.Equal("Level 1: find the bomb.", Text("ObjectiveText"));
        Assert.Equal(0, Time.timeScale);
        Button("Start");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("ObjectivePanel"));
    }

    [Fact]
    public void PauseResumeAndTips()
    {
        Play(0);
        Button("Pause");
        Assert.NotNull(Find("PausePanel"));
        // Pause freezes time and asks ChaPing() once.
        Assert.Equal((0f, 1), (Time.timeScale, Asked("ChaPing()")));
        Host.Run(1);
        // The joystick stays hidden while paused, even after a second.
        Assert.Null(Find("Joystick1"));
        Button("Resume");
        Host.Step();
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Find("GamePlayPanel"));
        Assert.NotNull(Find("Joystick1"));

        // Tips show the level's objective and freeze time; closing them restores it.
        Send("Canvas", "OnTipsClick");
        Assert.Equal("Level 1: find the bomb.", Text("TipsText"));
        Assert.Equal(0, Time.timeScale);
        Send("Canvas", "closeText");
        Assert.Null(Find("TipsPanel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PauseWinsOverGameOverAndMissionComplete()
    {
        Play(0);
        // With all three flags set, only the pause panel shows and no coins are paid.
        GuiController.pause = GuiController.gameOver = GuiController.missionComplete = true;
        Host.Run(3);
        Assert.NotNull(Find("PausePanel"));
        Assert.Null(Find("GameOverPanel"));
        Assert.Null(Find("MissionCompletePanel"));
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCoins"));
    }

    [Fact]
    public void MissionCompletePaysOnceOpensTheNextLevelAndShowsItsPanelThenAnAd()
    {
        Play(0);
        // Placing the player at z 20 completes level 1.
        Find("Player").transform.position = new Vector3(0, 0, 20);
        Host.Step();
        Assert.True(GuiController.missionComplete);
        // The completion panel appears between 2.4 and 2.6 s. It comes with one ChaPing(), and a
        // second follows 3 s later.
        Host.Run(2.4f);
        Assert.Null(Find("MissionCompletePanel"));
        Host.Run(0.2f);
        Assert.NotNull(Find("MissionCompletePanel"));
        Assert.Equal(1, Asked("ChaPing()"));
        Host.Run(3);
        Assert.Equal(2, Asked("ChaPing()"));
        // The reward is 999 coins, paid once, and the pref "Level1" unlocks the next level.
        Assert.Equal(("999", 999, 1), (Text("TotalScoreText"), PlayerPrefs.GetInt("TotalCoins"), PlayerPrefs.GetInt("Level1")));

        Button("Next");
        Host.Step();
        Assert.NotNull(Find("Level2"));
    }

    [Fact]
    public void FinishingLevelOneOpensButtonTwoInTheLevelChoice()
    {
        // Finishing level 1 and going back through the menus removes Lock2. Picking 2 then plays
        // at once with SelectLevel 1 and asks no video.
        Play(0);
        Find("Player").transform.position = new Vector3(0, 0, 20);
        Host.Run(3);
        Button("Menu");
        Host.Step();
        Send("MainMenu", "BtnController", "Play");
        Send("DogSelection", "BtnController", "Play");
        Host.Step();
        Assert.Null(Find("Lock2"));
        Send("LevelSelection", "BtnController", "2");
        Host.Step();
        Assert.Equal(0, Asked("GameVideo1(12)"));
        Assert.Equal(("GamePlay", 1), (Host.SceneName, PlayerPrefs.GetInt("SelectLevel")));
    }

    [Fact]
    public void GameOverShowsItsPanelAndOneAdAndRestartReplays()
    {
        Play(0);
        GuiController.strGameOverReason = "You die..!";
        // The game-over reason must be set before the flag, because the panel shows it.
        GuiController.gameOver = true;
        Host.Run(2);
        Assert.NotNull(Find("GameOverPanel"));
        Assert.Null(Find("Radar"));
        Assert.Null(Find("GamePlayPanel"));
        Assert.Equal("You die..!", Text("GameOverReasonText"));
        Assert.Equal(1, Asked("ChaPing()"));
        Button("Restart");
        Host.Step();
        Assert.NotNull(Find("ObjectivePanel"));
        Assert.False(GuiController.gameOver);
    }

    [Fact]
    public void JumpPlaysTheNextLevel()
    {
        // Play(3) runs level 4. Jump must load Level5 and set its pref to 1.
        Play(3);
        Send("Canvas", "JumpCallBack");
        Host.Step();
        Assert.NotNull(Find("Level5"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level5"));

        // From SelectLevel 8, a jump must leave the tips showing "Level 9".
        PlayerPrefs.SetInt("SelectLevel", 8);
        Send("Canvas", "JumpCallBack");
        Host.Step();
        Send("Canvas", "OnTipsClick");
        Assert.Equal("Level 9: find the bomb.", Text("TipsText"));
    }

    [Fact]
    public void TheAlphaMessageTypesThenBringsTheControlsBack()
    {
        Play(0);
        // Setting the flag by hand swaps the gameplay panel for the alpha message. It types
        // "Follow the" in 1 s and, 1 s later, brings the controls back.
        followtheAlpha.isActiveMsgPanel = true;
        Host.Step();
        Assert.NotNull(Find("AlphaMsgPanel"));
        Assert.Null(Find("GamePlayPanel"));
        Host.Run(1);
        Assert.Equal("Follow the", Text("AlphaMsgText"));
        Host.Run(1);
        Assert.Null(Find("AlphaMsgPanel"));
        Assert.NotNull(Find("GamePlayPanel"));
        Assert.NotNull(Find("JumpButton"));
        Assert.NotNull(Find("Joystick1"));
    }

    [Fact]
    public void PanelsHideThemselves()
    {
        Play(0);
        // After Play's 5.1 s, the Alert is still on at 9.0 s and gone by 9.2 s.
        Host.Run(3.9f);
        Assert.NotNull(Find("Alert"));
        Host.Run(0.2f);
        Assert.Null(Find("Alert"));
        Transform canvas = Find("Canvas").transform;
        // Each panel must close itself from its own button. Across the loop ChaPing() is asked
        // twice.
        foreach (string panel in new[] { "AddCoinPanel", "TenRewardPanel", "TipsPanel" })
        {
            canvas.Find(panel).gameObject.SetActive(true);
            Send(panel, panel == "TipsPanel" ? "OnClick" : "VideoBtnClick");
            Assert.Null(Find(panel));
        }
        Assert.Equal(2, Asked("ChaPing()"));
        canvas.Find("AddCoinPanel").gameObject.SetActive(true);
        Send("AddCoinPanel", "CloseBtnClick");
        Assert.Null(Find("AddCoinPanel"));
    }

    [Fact]
    public void TheBombCountsDownOnceSniffedWarnsAndEndsTheGame()
    {
        Play(0);
        Host.Run(1);
        // Level 1's bomb timer is 35 s.
        Assert.Equal(35, BombDisposeTimer.activationTime);
        // Standing at z 10 starts the countdown. 35 - 5.1 = 29.9 shows as "29s", so the fraction
        // is dropped.
        Find("Player").transform.position = new Vector3(0, 0, 10);
        Host.Run(5.1f);
        Assert.Equal("29s", Text("CountdownText"));
        var sound = Find("BombDisposeTimer").GetComponent<AudioSource>();
        // No warning sound for the next 22.5 s, then four in the following 5 s.
        Host.Run(22.5f);
        Assert.Empty(sound.played);
        Host.Run(5);
        Assert.Equal(4, sound.played.Count);
        // At "0s" the reason is set but gameOver waits, and is true 2 s later.
        Host.Run(2.5f);
        Assert.Equal("0s", Text("CountdownText"));
        Assert.Equal("Time Over!", GuiController.strGameOverReason);
        Assert.False(GuiController.gameOver);
        Host.Run(2);
        Assert.True(GuiController.gameOver);
        Assert.Equal("Time Over!", Text("GameOverReasonText"));
    }

    [Fact]
    public void TheCountdownStopsOnMissionComplete()
    {
        Play(0);
        // Completing the mission partway through must freeze activationTime where it stands.
        Find("Player").transform.position = new Vector3(0, 0, 10);
        Host.Run(3);
        Find("Player").transform.position = new Vector3(0, 0, 20);
        Host.Step();
        float left = BombDisposeTimer.activationTime;
        Host.Run(5);
        Assert.Equal(left, BombDisposeTimer.activationTime);
    }

    [Fact]
    public void TheTimeLimitAddsThirtySecondsOnceThenEnds()
    {
        // Tests TimerScript on its own: a 60 s limit shown as "60".
        var timer = Make("Timer").AddComponent<TimerScript>();
        timer.ShowTimeText = Make("TimeText").AddComponent<Text>();
        timer.MissionOver = Make("MissionOver", active: false);
        Make("AddTime").AddComponent<AddtimerBtnView>();
        Host.Step();
        Assert.Equal("60", timer.ShowTimeText.text);
        // At 58.9 s nothing has happened. By 59.1 s, 30 s are added once (timeover 90), time
        // freezes and ChaPing() is asked.
        Host.Run(58.9f);
        Assert.Equal((60, 1f), (TimerScript.timeover, Time.timeScale));
        Host.Run(0.2f);
        Assert.Equal((90, 0f, 1), (TimerScript.timeover, Time.timeScale, Asked("ChaPing()")));
        // Time is restored by hand, since the frozen clock would never reach the second limit.
        Time.timeScale = 1;
        // 30.8 more seconds is still short. 0.2 s later MissionOver shows, time freezes and no
        // more time is added.
        Host.Run(30.8f);
        Assert.False(timer.MissionOver.activeSelf);
        Host.Run(0.2f);
        Assert.True(timer.MissionOver.activeSelf);
        Assert.Equal((0f, 1), (Time.timeScale, Asked("ChaPing()")));
    }
}
