/*
 * Covers the menu scenes and AndroidTool's ad and platform calls. Tests load Menu or Selection,
 * send button names to the panels' BtnController and check which panels exist, the loaded scene,
 * PlayerPrefs and how many times each call string was asked. OpenWolfChoice (Menu, then Play) and
 * OpenLevelChoice (one more Play) are the shared entry paths into the wolf and level choices.
 * Several tests press buttons without stepping, so their asserts rely on the change being
 * immediate. Where a video or load is involved, a Host.Step is needed before the result shows.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : World
{
    /// <summary>
    /// Reads the Text component on the named object.
    /// </summary>
    static string Text(string name) => Find(name).GetComponent<Text>().text;

    [Fact]
    public void RewardedVideoRunsItsTypesCallbackAndARemovedOneEndsInTheCodesException()
    {
        int timer = 0;
        AndroidTool.AdCallBack count = () => timer++;
        // A Timer video asks GameVideo1(9) at once, but the callback runs only on the next step.
        AndroidTool.single.CallAdEvent(AndroidToolEnum.Timer, count);
        Assert.Equal(1, Asked("GameVideo1(9)"));
        Host.Step();
        Assert.Equal(1, timer);

        // Removing the callback before that step must leave the count at 1 and log the exception
        // text for Timer.
        AndroidTool.single.CallAdEvent(AndroidToolEnum.Timer, count);
        AndroidTool.single.RemoveEvent(AndroidToolEnum.Timer, count);
        Host.Step();
        Assert.Equal(1, timer);
        Assert.Contains("Exception: 此委托没有数据Timer", Host.Log);
        // Time must still advance afterwards, so the exception does not stall the loop.
        float before = Time.time;
        Host.Step();
        Assert.True(Time.time > before);

        // Each of the seven AndroidTool calls asks one of the seven strings below exactly once;
        // which call maps to which string is not checked.
        AndroidTool.single.Ad2Func();
        AndroidTool.single.Ad3Func();
        AndroidTool.single.KeFu();
        AndroidTool.single.MoreGame();
        AndroidTool.single.ExitCallBack();
        AndroidTool.single.TimerAD();
        AndroidTool.single.DeleteAllAD();
        foreach (string call in new[] { "ChaPing()", "BtnChaPing()", "KeFu()", "MoreGame()", "U3DToAndroidExit()", "YinSiXieYi()", "DeleteAllAD()" })
            Assert.Equal(1, Asked(call));
    }

    [Theory]
    [InlineData("Vivo", true, false, true)]
    [InlineData("Oppo", true, true, true)]
    [InlineData(null, false, false, false)]
    public void TheChannelShowsItsButtonsAfterStart(string channel, bool kefu, bool moreGame, bool yinsi)
    {
        // GAME_CHANNEL selects which buttons appear; null clears the variable, so no channel shows
        // none.
        Environment.SetEnvironmentVariable("GAME_CHANNEL", channel);
        Load("Menu");
        // No button at 0.2 s; by 0.4 s each appears as its channel decides.
        Host.Run(0.2f);
        Assert.Null(Find("KefuButton"));
        Host.Run(0.2f);
        Assert.Equal(kefu, Find("KefuButton") != null);
        Assert.Equal(moreGame, Find("MoreGameButton") != null);
        Assert.Equal(yinsi, Find("YinSiButton") != null);
    }

    [Fact]
    public void AdsKeepsOneInstanceAcrossLoads()
    {
        // Loading Menu then Selection must log "ini" only once and keep the stored "GetNum".
        Load("Menu");
        PlayerPrefs.SetString("GetNum", "4");
        Load("Selection");
        Assert.Single(Host.Log, l => l == "ini");
        Assert.Equal("4", PlayerPrefs.GetString("GetNum"));
        // Sending GetNum to ADS replaces the stored value.
        Find("ADS").SendMessage("GetNum", "1");
        Assert.Equal("1", PlayerPrefs.GetString("GetNum"));
    }

    [Fact]
    public void EachLoaderLoadsItsScene()
    {
        Load("Menu");
        // Change on the Menu canvas loads Selection.
        Send("Canvas", "Change");
        Host.Step();
        Assert.Equal("Selection", Host.SceneName);

        // Switching on the Loading panel loads whatever scene name the static loadedLevelName
        // holds.
        LevelSelection_Script.loadedLevelName = "GamePlay";
        Find("Canvas").transform.Find("Loading").gameObject.SetActive(true);
        Host.Step();
        Assert.Equal("GamePlay", Host.SceneName);
        Assert.NotNull(Find("ObjectivePanel"));

        LevelSelection_Script.loadedLevelName = "Menu";
        // GamePlayLoading needs two steps before the scene changes.
        Make("Loader").AddComponent<GamePlayLoading>();
        Host.Step();
        Host.Step();
        Assert.Equal("Menu", Host.SceneName);
    }

    [Fact]
    public void MainMenuButtons()
    {
        Load("Menu");
        Send("MainMenu", "BtnController", "kefu");
        Assert.NotNull(Find("KefuPanel"));
        // The support panel closes itself after about 2 s.
        Host.Run(2.1f);
        Assert.Null(Find("KefuPanel"));
        Send("MainMenu", "BtnController", "MoreGame");
        Send("MainMenu", "BtnController", "YinSi");
        Assert.Equal((1, 1), (Asked("MoreGame()"), Asked("YinSiXieYi()")));
        Send("MainMenu", "GiftBtnClick");
        Assert.NotNull(Find("VideoADMainMenu"));

        // Play swaps MainMenu for DogSelection and asks ChaPing().
        Send("MainMenu", "BtnController", "Play");
        Assert.NotNull(Find("DogSelection"));
        Assert.Null(Find("MainMenu"));
        Assert.Equal(1, Asked("ChaPing()"));

        Send("DogSelection", "BtnController", "Back");
        Assert.NotNull(Find("MainMenu"));
        // Escape on the main menu quits the game.
        Host.KeyUp(KeyCode.Escape);
        Host.Step();
        Assert.True(Host.QuitCalled);
    }

    [Fact]
    public void MenuScriptPlayButtonSoundsThenLoadsGamePlay()
    {
        var menu = Make("Menu").AddComponent<MenuScript>();
        menu.gameObject.AddComponent<AudioSource>();
        menu.sound = new AudioClip { name = "click" };
        Host.Step();
        // The click must play the sound. GamePlay loads between 0.9 and 1.1 s later, not at once.
        Host.Click(960, 418);
        Host.Step();
        Assert.Equal(new[] { menu.sound }, menu.GetComponent<AudioSource>().played);
        Host.Run(0.9f);
        Assert.Null(Host.SceneName);
        Host.Run(0.2f);
        Assert.Equal("GamePlay", Host.SceneName);
    }

    [Fact]
    public void WolfChoiceCyclesWolvesAndOpensThemWithVideos()
    {
        // Back from the wolf choice reloads Menu.
        OpenWolfChoice();
        Send("DogSelection", "BtnController", "Back");
        Host.Step();
        Assert.Equal("Menu", Host.SceneName);
        Send("MainMenu", "BtnController", "Play");
        Send("DogSelection", "BtnController", "Next");
        Host.Step();
        // The second wolf costs one video: its texts change and only its model shows.
        Assert.Equal(new[] { "黄狼", "一般", "观看1次视频领取", "观 看" }, new[] { Text("WolfName"), Text("WolfSpeed"), Text("PriceText"), Text("PlayButtonText") });
        Assert.Equal(new[] { "Wolf2" }, new[] { "Wolf1", "Wolf2", "Wolf3" }.Where(w => Find(w) != null));
        // Play on it asks the video; after one step the button reads as a start button.
        Send("DogSelection", "BtnController", "Play");
        Host.Step();
        Assert.Equal("开始", Text("PlayButtonText"));

        // From the second wolf, Previous twice wraps to the third, and Next wraps on to the first.
        Send("DogSelection", "BtnController", "Previous");
        Send("DogSelection", "BtnController", "Previous");
        Assert.Equal("狼王", Text("WolfName"));
        Send("DogSelection", "BtnController", "Next");
        Assert.Equal("狼崽", Text("WolfName"));

        // The first wolf is open, so Play goes straight to LevelSelection.
        Send("DogSelection", "BtnController", "Play");
        Assert.NotNull(Find("LevelSelection"));
        Assert.Null(Find("DogSelection"));
        Send("LevelSelection", "BtnController", "1");
        Host.Step();
        Assert.Equal("GamePlay", Host.SceneName);
    }

    [Fact]
    public void TheThirdWolfNeedsTwoVideosNotOne()
    {
        // The third wolf asks twice. After the first video the button shows another watch text and
        // LevelSelection stays closed; after the second it opens, with GameVideo1(12) asked twice.
        OpenWolfChoice();
        Send("DogSelection", "BtnController", "Previous");
        Send("DogSelection", "BtnController", "Play");
        Host.Step();
        Assert.Equal("观 看 ", Text("PlayButtonText"));
        Send("DogSelection", "BtnController", "Play");
        Assert.Null(Find("LevelSelection"));
        Host.Step();
        Assert.Equal("开始", Text("PlayButtonText"));
        Assert.Equal(2, Asked("GameVideo1(12)"));
    }

    [Fact]
    public void BuyChecksTheCoins()
    {
        OpenWolfChoice();
        Send("DogSelection", "BtnController", "Next");
        // With the starting coins, buying the second wolf fails, and buyBack returns to the wolf
        // panel.
        Send("DogSelection", "BtnController", "Buy");
        Assert.NotNull(Find("BuyFailedPopup"));
        Find("Canvas").transform.Find("DogSelection").SendMessage("BtnController", "buyBack");
        Assert.NotNull(Find("DogSelection"));

        // With 5000 coins, buying the wolf after it succeeds, and BIKECost reads 5000.
        PlayerPrefs.SetInt("TotalCoins", 5000);
        Send("DogSelection", "BtnController", "Next");
        Send("DogSelection", "BtnController", "Buy");
        Assert.NotNull(Find("BuySuccessPopup"));
        Assert.Equal(5000, buyPopUP.BIKECost);
    }

    [Fact]
    public void EscapeOnTheWolfChoiceLoadsMenuAndTheLevelWearsTheChosenWolf()
    {
        OpenWolfChoice();
        Send("DogSelection", "BtnController", "Next");
        // Escape on the wolf choice loads Menu after two steps instead of quitting.
        Host.KeyUp(KeyCode.Escape);
        Host.Step();
        Host.Step();
        Assert.Equal("Menu", Host.SceneName);
        Assert.False(Host.QuitCalled);
        // The chosen second wolf must dress the level's player in wolfTex_01.
        Load("GamePlay");
        Assert.Equal("wolfTex_01", Find("ActiveObjects").GetComponent<ActiveObjects>().player.GetComponent<Renderer>().material.mainTexture.name);
    }

    /// <summary>
    /// Shared entry to the wolf choice panel.
    /// </summary>
    static void OpenWolfChoice()
    {
        Load("Menu");
        Send("MainMenu", "BtnController", "Play");
    }

    /// <summary>
    /// The step lets the level choice finish opening.
    /// </summary>
    static void OpenLevelChoice()
    {
        OpenWolfChoice();
        Send("DogSelection", "BtnController", "Play");
        Host.Step();
    }

    [Fact]
    public void LevelChoiceLocksLaterLevelsAndPlaysTheFirst()
    {
        OpenLevelChoice();
        // Levels 2 to 12 start locked.
        Assert.All(Enumerable.Range(2, 11), i => Assert.NotNull(Find("Lock" + i)));
        // Button "1" stores SelectLevel 0, one below the number, and loads GamePlay.
        Send("LevelSelection", "BtnController", "1");
        Host.Step();
        Assert.Equal("GamePlay", Host.SceneName);
        Assert.Equal(0, PlayerPrefs.GetInt("SelectLevel"));
    }

    [Fact]
    public void ALockedLevelWaitsForItsVideoAndThenStaysOpen()
    {
        OpenLevelChoice();
        // A locked level asks its video and stays on LevelSelection, with "Level11" still 0.
        Send("LevelSelection", "BtnController", "12");
        Assert.NotNull(Find("LevelSelection"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level11"));
        Assert.Equal(1, Asked("GameVideo1(12)"));
        // The video's step stores SelectLevel 11, and the next step loads the level.
        Host.Step();
        Assert.Equal(11, PlayerPrefs.GetInt("SelectLevel"));
        Host.Step();
        Assert.Equal("GamePlay", Host.SceneName);

        // Reopened, level 12 has no lock and plays without another video, so the count stays at 1.
        OpenLevelChoice();
        Assert.Null(Find("Lock12"));
        Send("LevelSelection", "BtnController", "12");
        Assert.Equal(1, Asked("GameVideo1(12)"));
        Assert.Null(Find("LevelSelection"));
    }

    [Fact]
    public void LevelChoiceSideButtons()
    {
        OpenLevelChoice();
        // The video panel opens and closes from LevelSelection.
        Send("LevelSelection", "VdPanelCtr");
        Assert.NotNull(Find("VideoADPanel"));
        Send("LevelSelection", "Close");
        Assert.Null(Find("VideoADPanel"));
        Send("LevelSelection", "BtnController", "Back");
        Assert.NotNull(Find("DogSelection"));
        Send("DogSelection", "BtnController", "Play");
        // shureBack, sent with the panel open, must play with SelectLevel 1.
        Send("LevelSelection", "shureBack");
        Host.Step();
        Assert.Equal(("GamePlay", 1), (Host.SceneName, PlayerPrefs.GetInt("SelectLevel")));

        Load("Selection");
        // Back() on the Selection scene's level script loads Menu.
        Find("Canvas").transform.Find("LevelSelection").GetComponent<LevelSelection_Script>().Back();
        Host.Step();
        Assert.Equal("Menu", Host.SceneName);
    }
}
