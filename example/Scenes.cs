// The game's scenes, built in code as the scene files would hold them: objects named and tagged
// as the scripts find them, fields wired as the Inspector would, placeholder texts where the
// Inspector holds text. Objects are made inactive, wired, then switched on in order, so Awake and
// OnEnable see a wired scene, as on a real scene load.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Every object made since the last Finish, paired with whether Finish should switch it on.
    /// Both builders share this list, and Finish empties it at the end of each build.
    /// </summary>
    static readonly List<(GameObject, bool)> made = new List<(GameObject, bool)>();

    public static void Register()
    {
        Host.RegisterScene("Menu", Menu);
        // Selection has no builder of its own. Loading it builds the same objects as Menu, with
        // MainMenu showing.
        Host.RegisterScene("Selection", Menu);
        Host.RegisterScene("GamePlay", GamePlay);
    }

    /// <summary>
    /// Every object starts inactive, whatever active says; the flag only records what Finish will
    /// do. A parent is passed in as an object, so it must be made before its children, which also
    /// puts it earlier in made.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.SetActive(false);
        if (parent != null) g.transform.parent = parent.transform;
        made.Add((g, active));
        return g;
    }

    /// <summary>
    /// The label is its own child object under parent. It turns active when Finish runs, but it
    /// shows only while its whole parent chain is active too.
    /// </summary>
    static Text Label(string name, GameObject parent, string text = "")
    {
        var t = Make(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Objects are switched on in the order they were made, so each parent is on before its
    /// children. An object flagged false stays off, and any children flagged true beneath it become
    /// active in the hierarchy only once it is.
    /// </summary>
    static void Finish()
    {
        foreach (var (g, active) in made) if (active) g.SetActive(true);
        made.Clear();
    }

    static void Menu()
    {
        Make("ADS").AddComponent<ADS>();
        GameObject menuCamera = Make("MenuCamera"), wolfCamera = Make("WolfCamera", null, false);
        menuCamera.AddComponent<Camera>();
        wolfCamera.AddComponent<Camera>();
        // Wolf1 to Wolf3, all hidden; BIKEMeshObjs[0] is Wolf1.
        GameObject[] wolves = Enumerable.Range(1, 3).Select(i => Make("Wolf" + i, null, false)).ToArray();

        GameObject canvas = Make("Canvas");
        var change = canvas.AddComponent<ChangeScene>();
        change.kefuobj = Make("KefuButton", canvas, false);
        change.moregameobj = Make("MoreGameButton", canvas, false);
        change.yinsiobj = Make("YinSiButton", canvas, false);

        GameObject mainMenu = Make("MainMenu", canvas), dogs = Make("DogSelection", canvas, false),
            levels = Make("LevelSelection", canvas, false), loading = Make("Loading", canvas, false);
        loading.AddComponent<Loading>();

        var menu = mainMenu.AddComponent<MainMenu_Script>();
        // MainMenu_Script's loading field gets the DogSelection panel, not the Loading object made
        // above. PlayerSelection_Script and LevelSelection_Script get Loading itself.
        menu.loading = dogs;
        menu.VideoADMainMenu = Make("VideoADMainMenu", canvas, false);
        menu.kefuyouxiang = Make("KefuPanel", canvas, false);

        var wolf = dogs.AddComponent<PlayerSelection_Script>();
        wolf.dogSelection = dogs;
        wolf.levelSelection = levels;
        wolf.mainmenu = mainMenu;
        wolf.loading = loading;
        wolf.MyCamera = wolfCamera;
        wolf.camera1 = menuCamera;
        wolf.BIKEMeshObjs = wolves;
        wolf.buyButton = Make("BuyButton", dogs);
        wolf.buyPopUpSuccess = Make("BuySuccessPopup", canvas, false);
        wolf.buyPopUpFailed = Make("BuyFailedPopup", canvas, false);
        wolf.NotEnough = Make("NotEnough", canvas, false);
        wolf.headingText = Label("WolfName", dogs, "狼崽");
        wolf.speed = Label("WolfSpeed", dogs, "慢");
        wolf.BIKEPriceDisplayText = Label("WolfPrice", dogs, "价格  :       免费 ");
        wolf.totalScore = Label("Coins", dogs);
        wolf.Price = Label("PriceText", dogs, "默认");
        wolf.playButton = Make("PlayButton", dogs);
        wolf.playButton.AddComponent<Button>();
        wolf.PlayBtn = Label("PlayButtonText", wolf.playButton, "开始");
        // Three entries each, one per wolf: index 1 goes with Wolf2, which is BIKEMeshObjs[1].
        wolf.BtnTxt = new[] { "开始", "观 看", "观 看 " };
        wolf.PriceTxt = new[] { "默认", "观看1次视频领取", "观看2次视频领取" };

        var level = levels.AddComponent<LevelSelection_Script>();
        level.loading = loading;
        level.Menu = dogs;
        level.VDpanel = Make("VideoADPanel", canvas, false);
        level.aa = "2";
        level.UnLockedButton = Enumerable.Range(1, 12).Select(i => Make("LevelButton" + i, levels)).ToArray();
        // Range(2, 11) yields 2 to 12. So LockedButton[0] is Lock2 under LevelButton2
        // (UnLockedButton[1]), and LockedButton[10] is Lock12 under LevelButton12; level 1 gets no
        // lock.
        level.LockedButton = Enumerable.Range(2, 11).Select(i => Make("Lock" + i, level.UnLockedButton[i - 1])).ToArray();
        Finish();
    }

    static void GamePlay()
    {
        GameObject canvas = Make("Canvas");
        var gui = canvas.AddComponent<GuiController>();
        gui.ObjectivePanel = Make("ObjectivePanel", canvas);
        gui.GamePlayPanel = Make("GamePlayPanel", canvas, false);
        gui.PausePanel = Make("PausePanel", canvas, false);
        gui.GameOverPanel = Make("GameOverPanel", canvas, false);
        gui.MissionCompletePanel = Make("MissionCompletePanel", canvas, false);
        gui.JumpVideoADPanel = Make("JumpPanel", canvas, false);
        gui.AlphaMsg = Make("AlphaMsgPanel", canvas, false);
        gui.TipsObj = Make("TipsPanel", canvas, false);
        gui.TipsObj.AddComponent<TipsPanelView>();
        Make("AddCoinPanel", canvas, false).AddComponent<AddCoinPanelView>();
        Make("TenRewardPanel", canvas, false).AddComponent<TenRewardPanelView>();
        // Both buttons sit in GamePlayPanel, so each can show only when both it and that panel are
        // active.
        gui.TipsBtn = Make("TipsButton", gui.GamePlayPanel, false);
        gui.jump = Make("JumpButton", gui.GamePlayPanel, false);
        gui.giftPanel = Make("GiftPanel", canvas, false);
        gui.VideoADDouble = Make("VideoADDouble", canvas, false);
        gui.powerBar = new[] { Make("PowerBars", canvas, false) };
        gui.movejoystick = new[] { Make("Joystick1", canvas, false), Make("Joystick2", canvas, false) };
        // Both joysticks carry JoystickEvent, but offthings below holds only the first.
        foreach (GameObject stick in gui.movejoystick) stick.AddComponent<JoystickEvent>();
        gui.loadingPanel = Make("Loading", canvas, false);
        gui.loadingPanel.AddComponent<Loading>();
        var off = gui.GameOverPanel.AddComponent<offthings>();
        off.joystick = gui.movejoystick[0];
        off.radar = Make("Radar", canvas);
        Make("Alert", gui.GamePlayPanel).AddComponent<AlertDisable>();
        gui.objectiveText = Label("ObjectiveText", gui.ObjectivePanel);
        gui.AlphaMsgText = Label("AlphaMsgText", gui.AlphaMsg);
        gui.missionBonusText = Label("MissionBonusText", gui.MissionCompletePanel);
        gui.timeBonusText = Label("TimeBonusText", gui.MissionCompletePanel);
        gui.totalScoreText = Label("TotalScoreText", gui.MissionCompletePanel);
        gui.gameOverReasonText = Label("GameOverReasonText", gui.GameOverPanel);
        gui.TipsText = Label("TipsText", gui.TipsObj);
        // Twelve objectives, one per level, the same count as startScene.
        gui.message = Enumerable.Range(1, 12).Select(i => "Level " + i + ": find the bomb.").ToArray();
        gui.messageAlpha = "Follow the alpha.";
        gui.Sound = Make("Sound");
        gui.Sound.AddComponent<AudioSource>();
        gui.directionLight = Make("DirectionalLight", null, false);

        // Tagged Player, the tag that SniffingDetection compares. Its BoxCollider is not a
        // trigger, so it reaches the level zones through their trigger messages.
        GameObject player = Make("Player");
        player.tag = "Player";
        player.AddComponent<BoxCollider>();
        player.AddComponent<Animation>();
        player.AddComponent<Renderer>();
        player.AddComponent<gamePlaySelecctedWolf>();

        var timer = Make("BombDisposeTimer").AddComponent<BombDisposeTimer>();
        timer.gameObject.AddComponent<AudioSource>();
        timer.sound = new AudioClip { name = "hurry" };
        timer.countdownTotalText = Label("CountdownText", gui.GamePlayPanel);

        var levels = Make("ActiveObjects").AddComponent<ActiveObjects>();
        levels.delayTime = 2;
        levels.player = player;
        levels.gamePlay = gui.GamePlayPanel;
        levels.initialCamera = Make("InitialCamera");
        levels.initialCamera.AddComponent<Camera>();
        // Level1 to Level12 sit under ActiveObjects. Each gets a SpawnPoint and a CameraPoint
        // child, so playerPos[i] and initCamPos[i] belong to startScene[i].
        levels.startScene = Enumerable.Range(1, 12).Select(i => Make("Level" + i, levels.gameObject)).ToArray();
        levels.playerPos = levels.startScene.Select(l => Make("SpawnPoint", l)).ToArray();
        levels.initCamPos = levels.startScene.Select(l => Make("CameraPoint", l)).ToArray();
        for (int i = 0; i < 12; i++)
        {
            // Levels lie 100 units apart on x. Level3, at i = 2, sits at (200, 0, 0), so its
            // camera point is at (200, 5, -10), its sniff zone at (200, 0, 10) and its goal at
            // (200, 0, 20).
            levels.startScene[i].transform.position = new Vector3(100 * i, 0, 0);
            levels.initCamPos[i].transform.localPosition = new Vector3(0, 5, -10);
            GameObject sniff = Make("SniffZone", levels.startScene[i]), goal = Make("Goal", levels.startScene[i]);
            sniff.transform.localPosition = new Vector3(0, 0, 10);
            goal.transform.localPosition = new Vector3(0, 0, 20);
            foreach (GameObject zone in new[] { sniff, goal })
            {
                var box = zone.AddComponent<BoxCollider>();
                box.isTrigger = true;
                // Each zone is a trigger box four units on a side. For example, move Player to
                // (200, 0, 10) to enter Level3's sniff zone.
                box.size = new Vector3(4, 4, 4);
            }
            sniff.AddComponent<SniffingDetection>();
            goal.AddComponent<gameOver>();
        }
        Finish();
    }
}
