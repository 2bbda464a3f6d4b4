/*
 * Tests individual game components in scenes built by hand. Each test makes objects with Make and
 * Box and adds the component under test, along with the Animation, AudioSource, NavMeshAgent and
 * target objects it reads. It then advances simulated time with Host.Step, Host.Run or Until, and
 * checks positions, playing clips, tags, PlayerPrefs and static flags such as
 * GuiController.missionComplete and gameOver. The static builders Fight, Animal, Dog, Stag and
 * Survivor hold the setups that several tests share. The asserts read state after exact time
 * spans, so changing a Run length changes what they see.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;
using static Frames;

public class BehaviourTests : World
{
    /// <summary>
    /// Straight-line distance between the two world positions; the "has reached" checks below use
    /// it.
    /// </summary>
    static float Distance(GameObject a, GameObject b) => (a.transform.position - b.transform.position).magnitude;

    [Fact]
    public void GunShopBuysThroughTheYesColliderAndNoReturns()
    {
        // Prefs and statics are set before the shop is switched on, because the cost text is
        // checked right after activation. With 1000 coins and a price of 300, one purchase should
        // leave 700 and set isGun2Purchased.
        PlayerPrefs.SetInt("TotalCoins", 1000);
        BuyGun.GunCost = 300;
        GunSelection.GunIndex = 2;
        Make("Coins").AddComponent<TotalCoins>();
        GameObject menu = Make("GunMenu", active: false), shop = Make("Shop", active: false);
        var buy = shop.AddComponent<BuyGun>();
        buy.costText = Make("Cost").AddComponent<TextMesh>();
        buy.GunSelectionMenu = menu;
        buy.uiCamera = Make("UICamera").AddComponent<Camera>();
        // YES and NO colliders sit either side of centre, at x -2 and x +2, both at depth 10.
        Box(Make("YES", -2, 0, 10), 2);
        Box(Make("NO", 2, 0, 10), 2);
        // The cost text is expected to be filled on activation, with a leading space: " 300".
        shop.SetActive(true);
        Assert.Equal(" 300", buy.costText.text);

        // The asserts expect this first click to take the NO path: the gun menu comes back, the
        // shop closes, the coins stay at 1000 and the gun is not marked as bought.
        Host.Click(1147, 540);
        Host.Step();
        Assert.Equal((true, false, 1000, 0), (menu.activeSelf, shop.activeSelf, PlayerPrefs.GetInt("TotalCoins"), PlayerPrefs.GetInt("isGun2Purchased")));
        // The shop is switched back on so the second click can reach it. That click must buy: 1000
        // - 300 = 700 coins and isGun2Purchased = 1.
        shop.SetActive(true);
        Host.Click(773, 540);
        Host.Step();
        Assert.Equal((false, 700, 1), (shop.activeSelf, PlayerPrefs.GetInt("TotalCoins"), PlayerPrefs.GetInt("isGun2Purchased")));
    }

    /// <summary>
    /// Builds an enemy with wolfsFight that chases the given player. The PlayerPower bar is 150
    /// wide, the enemy's AlphaPower bar starts at localScale.x 1.5, the stopping distance is 2, and
    /// there are three audio clips. The name decides the enemy; the tests pass "Alpha" or "LION".
    /// </summary>
    static wolfsFight Fight(GameObject player, string name)
    {
        Make("PlayerPower").AddComponent<RectTransform>().sizeDelta = new Vector2(150, 20);
        GameObject enemy = Box(Make(name, 0, 0, 10), 3, true), bar = Make("AlphaPower");
        bar.transform.localScale = new Vector3(1.5f, 1, 1);
        enemy.AddComponent<Animation>();
        enemy.AddComponent<AudioSource>();
        enemy.AddComponent<NavMeshAgent>().stoppingDistance = 2;
        var fight = enemy.AddComponent<wolfsFight>();
        fight.followPoint = player;
        fight.AlphaPower = bar;
        fight.audioClip = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
        // Both fight tests run with GuiController.findkutta already set.
        GuiController.findkutta = true;
        return fight;
    }

    [Fact]
    public void TheEnemyWolfChasesAndFallsToTheJumpAttacks()
    {
        GameObject player = Player();
        wolfsFight fight = Fight(player, "Alpha");
        // The enemy starts 10 units away and must close to its stopping distance of 2.
        Assert.True(Until(() => Distance(player, fight.gameObject) <= 2, 5));
        Host.Run(1.1f);
        // After 1.1 s in range the enemy must be playing one of its two attack clips.
        Assert.True(Playing(fight.gameObject, "Attack") || Playing(fight.gameObject, "Attack Jump"));
        // Once the player's jump attack is playing, the enemy's bar must drain to 0. Then the
        // enemy's script switches off, its death clip plays, and the mission completes without a
        // game over.
        player.GetComponent<Animation>().Play("Attack Jump");
        Assert.True(Until(() => GuiController.missionComplete, 6));
        Assert.Equal(0, Find("AlphaPower").transform.localScale.x, 3);
        Assert.False(fight.enabled);
        Assert.True(Playing(fight.gameObject, "Death01"));
        Assert.False(GuiController.gameOver);
        // A further 2.1 s must not pull the dead enemy out of its death clip.
        Host.Run(2.1f);
        Assert.True(Playing(fight.gameObject, "Death01"));
    }

    [Fact]
    public void TheEnemysJumpAttacksKillThePlayerAndOneStayInASecondHitsOnce()
    {
        // The player at z 8 is already within 2 of the enemy at z 10, so both jump attacks connect
        // on the first step.
        GameObject player = Player(0, 0, 8);
        wolfsFight fight = Fight(player, "LION");
        fight.GetComponent<Animation>().Play("Attack Jump");
        player.GetComponent<Animation>().Play("Attack Jump");
        Host.Step();
        // One exchange costs the enemy 0.17 of scale (1.5 to 1.33) and the player 15 of width (150
        // to 135).
        Assert.Equal(1.5f - 0.17f, Find("AlphaPower").transform.localScale.x, 3);
        Assert.Equal(135, Find("PlayerPower").GetComponent<RectTransform>().sizeDelta.x);
        // While the contact continues, the next 0.9 s must take no second 15 off the player;
        // overlapping contact counts once per second.
        Host.Run(0.9f);
        Assert.Equal(135, Find("PlayerPower").GetComponent<RectTransform>().sizeDelta.x);
        // With the player's attack stopped, only the enemy hits. The bar keeps falling until game
        // over, ending at width 45 with the reason "You die..!", the player in Death01 and the
        // enemy alive.
        player.GetComponent<Animation>().Stop();
        Assert.True(Until(() => GuiController.gameOver, 60));
        Assert.Equal(("You die..!", 45f), (GuiController.strGameOverReason, Find("PlayerPower").GetComponent<RectTransform>().sizeDelta.x));
        Assert.True(Playing(player, "Death01"));
        Assert.False(Playing(fight.gameObject, "Death01"));
        Assert.False(GuiController.missionComplete);
    }

    [Fact]
    public void AnAlphaAttacksWithinFiveUnitsFacesThePlayerAndLosesPowerToAJump()
    {
        GameObject player = Player();
        // At x 6 the alpha is outside the five-unit range the test name gives; moving it to x 4
        // later puts it inside.
        GameObject alpha = Box(Make("AlphaWolf", 6, 0, 0), 9, true);
        alpha.AddComponent<Animation>();
        var attack = alpha.AddComponent<AlphaWolfsAttack>();
        Host.Run(1);
        Assert.False(attack.isAttack);
        // Out of range the alpha does not attack, but it still turns to face -x, within 5 degrees.
        Assert.True(Vector3.Angle(alpha.transform.forward, new Vector3(-1, 0, 0)) < 5);
        alpha.transform.position = new Vector3(4, 0, 0);
        player.GetComponent<Animation>().Play("Attack Jump");
        Host.Step();
        Assert.True(attack.isAttack);
        Host.Run(2.1f);
        Assert.True(attack.isAttack);
        // The log must contain a "power = 95" line after a jump attack in range.
        Assert.Contains("power = 95", Host.Log);
    }

    /// <summary>
    /// Builds a 2-unit animal tagged "Enemy" at the first route point, so the route needs at least
    /// one point. Its EnemyAI targets are new "Point" objects, one per route position. The
    /// AudioSource starts disabled; the dog test checks that the kill turns it on.
    /// </summary>
    static EnemyAI Animal(string name, params Vector3[] route)
    {
        GameObject animal = Box(Make(name, route[0].x, route[0].y, route[0].z), 2, true);
        animal.tag = "Enemy";
        animal.AddComponent<Animation>();
        animal.AddComponent<AudioSource>().enabled = false;
        animal.AddComponent<NavMeshAgent>();
        var ai = animal.AddComponent<EnemyAI>();
        ai.target = route.Select(p => Make("Point", p.x, p.y, p.z).transform).ToArray();
        return ai;
    }

    [Fact]
    public void AnAnimalPausesAtEachPointOfItsRoute()
    {
        // The rabbit starts on its first point, with the second at +x.
        EnemyAI rabbit = Animal("Rabbit", Vector3.zero, new Vector3(10, 0, 0), new Vector3(0, 0, 10));
        Host.Step();
        Assert.True(Playing(rabbit.gameObject, "idle1"));
        // After more than 3 s of idle1 at a point it must run, turning toward +x where the next
        // point lies.
        Host.Run(3.1f);
        Assert.True(Playing(rabbit.gameObject, "run"));
        Assert.True(Until(() => Vector3.Angle(rabbit.transform.forward, Vector3.right) < 2, 3));
        // Placing it on the second point must put it back to idle1 at once.
        rabbit.transform.position = new Vector3(10, 0, 0);
        Host.Step();
        Assert.True(Playing(rabbit.gameObject, "idle1"));
    }

    /// <summary>
    /// Adds AttackRabbit to the player: the front camera is off and the idle camera on. The Cube
    /// enemy is created inactive at z 30 and must appear once findkutta is set. An "Alpha" with
    /// Animation is added for the final eating clip.
    /// </summary>
    static AttackRabbit Dog(GameObject player)
    {
        var dog = player.AddComponent<AttackRabbit>();
        dog.camFront = Make("FrontCamera", active: false);
        dog.camIdle = Make("IdleCamera");
        dog.rabit = Make("RabbitMarker");
        dog.cube = Box(Make("Cube", 0, 0, 30, false), 2, true);
        dog.cube.tag = "Enemy";
        dog.deadRabbit = new[] { Make("DeadRabbit") };
        Make("Alpha").AddComponent<Animation>();
        return dog;
    }

    [Fact]
    public void TheDogKillsAndEatsTheRabbitThenTheCubeEndsTheLevel()
    {
        PlayerPrefs.SetInt("SelectLevel", 1);
        GameObject player = Player(0, 0, -10);
        AttackRabbit dog = Dog(player);
        GameObject rabbit = Animal("Rabbit", Vector3.zero, new Vector3(0, 0, 10)).gameObject;
        // One step with the player at z -10, away from the rabbit, then the player is placed on it
        // so the contact kills.
        Host.Step();
        player.transform.position = Vector3.zero;
        Host.Step();
        Assert.True(Playing(rabbit, "death"));
        // The kill must stop the rabbit's AI and agent, switch its audio on, swap to the front
        // camera, clear camActive and start the player eating.
        Assert.False(rabbit.GetComponent<EnemyAI>().enabled || rabbit.GetComponent<NavMeshAgent>().enabled);
        Assert.True(rabbit.GetComponent<AudioSource>().enabled);
        Assert.True(dog.camFront.activeSelf && !AttackRabbit.camActive && Playing(player, "Eating"));
        // 5.5 s later the rabbit is hidden and the cameras are back.
        Host.Run(5.5f);
        Assert.False(rabbit.activeSelf);
        Assert.False(dog.camFront.activeSelf);
        Assert.True(AttackRabbit.camActive);

        // Setting findkutta must switch the cube on. Reaching it at z 30 plays the Alpha's eating
        // clip and hides the rabbit marker, and 3.1 s later the mission completes with the dead
        // rabbit hidden.
        GuiController.findkutta = true;
        Host.Step();
        Assert.True(dog.cube.activeSelf);
        player.transform.position = new Vector3(0, 0, 30);
        Host.Step();
        Assert.True(Playing(Find("Alpha"), "start & End Eating"));
        Assert.False(dog.rabit.activeSelf);
        Host.Run(3.1f);
        Assert.True(GuiController.missionComplete);
        Assert.False(dog.deadRabbit[0].activeSelf);
    }

    /// <summary>
    /// Adds a Terrain-bearing ground, then a STAG whose EnemyAI route runs from z to z + 50. A
    /// destinationPoint sends it toward the StagDestination at z 8 with speed 5.
    /// </summary>
    static GameObject Stag(float z)
    {
        Make("Ground", 0, 0, 0).AddComponent<Terrain>();
        GameObject stag = Animal("STAG", new Vector3(0, 0, z), new Vector3(0, 0, z + 50)).gameObject;
        var run = stag.AddComponent<destinationPoint>();
        run.destination = Make("StagDestination", 0, 0, 8);
        run.speed = 5;
        return stag;
    }

    [Fact]
    public void AJumpAttackKillsTheStagAndCompletesTheMission()
    {
        GameObject player = Player(0, 0, 1);
        Dog(player);
        GameObject stag = Stag(0);
        // Touching the stag alone must not finish the mission; only the jump attack does.
        Host.Step();
        Assert.False(GuiController.missionComplete);
        player.GetComponent<Animation>().Play("Attack Jump");
        Host.Step();
        // The jump attack must kill the stag and stop its run to the destination.
        Assert.True(Playing(stag, "death"));
        Assert.False(stag.GetComponent<destinationPoint>().enabled);
        // The stag is hidden after 5.1 s, and the mission completes within one more second.
        Host.Run(5.1f);
        Assert.False(stag.activeSelf);
        Host.Run(1);
        Assert.True(GuiController.missionComplete);
    }

    [Fact]
    public void AStagThatReachesItsDestinationEndsTheGame()
    {
        // The player at z 10 is out of the stag's way. The stag runs 8 units at speed 5, about 1.6
        // s, and reaching its destination must end the game with its AI off.
        GuiController.findkutta = true;
        Player(0, 0, 10);
        GameObject stag = Stag(0);
        Assert.True(Until(() => GuiController.gameOver, 10));
        Assert.True(Distance(stag, Find("StagDestination")) < 2);
        Assert.False(stag.GetComponent<EnemyAI>().enabled);
    }

    [Fact]
    public void TheOmegaWalksItsFourPoints()
    {
        GameObject omega = Make("Omega");
        var walk = omega.AddComponent<omegaWalking>();
        // The four points make a 10-unit square. Concat visits every corner twice, so the walk
        // must loop from P4 back to P1 instead of stopping. The point name is the failure message.
        GameObject[] points = { Make("P1", 0, 0, 10), Make("P2", 10, 0, 10), Make("P3", 10, 0, 0), Make("P4", 0, 0, 0) };
        (walk.target1, walk.target2, walk.target3, walk.target4) = (points[0], points[1], points[2], points[3]);
        foreach (GameObject point in points.Concat(points))
            Assert.True(Until(() => Distance(omega, point) < 1, 20), point.name);
    }

    [Fact]
    public void ReachingTheAlphaMakesTheGoatTheTargetAndTheFollowerMustKeepUp()
    {
        // The follower starts 2 units behind the player, and the AlphaPoint is at z 30.
        GameObject player = Player(0, 0, 0), goat = Make("GOAT"), omega = Make("Omega");
        omega.tag = "Enemy";
        GameObject follower = Make("Follower", 0, 0, 2);
        follower.AddComponent<Animation>();
        follower.AddComponent<omegaWalking>().enabled = false;
        var follow = follower.AddComponent<followtheAlpha>();
        (follow.point, follow.omega) = (Make("AlphaPoint", 0, 0, 30), omega);
        follow.msg = Make("Warning", active: false).AddComponent<Text>();
        // With the omega at the origin, 30 units from AlphaPoint, no message is raised.
        Host.Step();
        Assert.False(followtheAlpha.isActiveMsgPanel);
        // At z 25, 5 units from AlphaPoint, the "Enemy" tag must move from the omega to the goat.
        // The message flag is set and the player idles.
        omega.transform.position = new Vector3(0, 0, 25);
        Host.Step();
        Assert.Equal(("Untagged", "Enemy", true), (omega.tag, goat.tag, followtheAlpha.isActiveMsgPanel));
        Assert.True(Playing(player, "Idled"));
        // The follower must end up idle with its warning text showing. The next assert pins that
        // text exactly.
        Assert.True(Until(() => follow.msg.gameObject.activeSelf && Playing(follower, "Idled"), 20));
        Assert.Equal("慢一点你的孩子跟不上你", follow.msg.text);
        Assert.False(GuiController.gameOver);
        // Pulling the player back to z -15 must end the game on the next step.
        player.transform.position = new Vector3(0, 0, -15);
        Host.Step();
        Assert.True(GuiController.gameOver);
    }

    [Fact]
    public void TheOmegaRunsToItsPointAndTheChildrenFollow()
    {
        // The child starts 3 units behind. Its omegaWalking must be switched off once the run
        // begins.
        GameObject omega = Make("Omega"), child = Make("Child", 0, 0, -3);
        omega.AddComponent<Animation>();
        var run = omega.AddComponent<runOmega>();
        run.dpoint = Make("RunPoint", 0, 0, 20);
        child.AddComponent<omegaWalking>();
        child.AddComponent<followOmega>().Omega = omega;
        Host.Step();
        // runOmega.isRun is static; it is set after one normal step and must clear itself on
        // arrival.
        runOmega.isRun = true;
        Host.Step();
        Assert.True(Playing(omega, "Run"));
        Assert.False(child.GetComponent<omegaWalking>().enabled);
        // Within 6 s the omega must be idle within 2 of the point at z 20, with the child past z
        // 5.
        Assert.True(Until(() => !runOmega.isRun, 6));
        Assert.True(Playing(omega, "Idled"));
        Assert.True(Distance(omega, run.dpoint) < 2);
        Assert.True(child.transform.position.z > 5);
    }

    [Fact]
    public void TheLionTalksFollowsAndRoarsAtTheElephants()
    {
        // The lion starts 2 units from the player; the elephants wait 60 units away.
        GameObject player = Player(0, 0, 0), lion = Box(Make("LION", 0, 0, 2), 4, true);
        lion.tag = "Enemy";
        lion.AddComponent<Animation>();
        lion.AddComponent<AudioSource>();
        GameObject[] elephants = { Make("ELEPHANT1", 0, 0, 60), Make("ELEPHANT2", 5, 0, 60) };
        foreach (GameObject e in elephants) { e.AddComponent<Animation>(); e.AddComponent<AudioSource>(); }
        var talk = lion.AddComponent<lionfollow>();
        (talk.Lion, talk.control, talk.jumpBtn, talk.ConPanel) = (lion, Make("Joystick"), Make("JumpButton"), Make("DialogPanel", active: false));
        talk.ConDialog = Enumerable.Range(1, 4).Select(i => Make("Line" + i, active: false)).ToArray();
        var walk = lion.AddComponent<lionFollowWolf>();
        (walk.Player, walk.elephant1, walk.elephant, walk.cam) = (player, elephants[0], elephants[1], Make("LionCamera", active: false));
        walk.audio = new AudioClip();
        // The first step opens the dialog and hides the joystick and jump button.
        Host.Step();
        Assert.True(talk.ConPanel.activeSelf && !talk.control.activeSelf && !talk.jumpBtn.activeSelf);
        // Each of the four lines must be the only one showing, in order, for 2 s each.
        for (int line = 0; line < 4; line++)
        {
            Assert.Equal(new[] { line }, Enumerable.Range(0, 4).Where(i => talk.ConDialog[i].activeSelf));
            Host.Run(2);
        }
        // After the last line the lion follows, the controls return, and the "Enemy" tag passes
        // from the lion to ELEPHANT1.
        Host.Step();
        Assert.True(lionfollow.isFollow && !talk.ConPanel.activeSelf && talk.control.activeSelf);
        Assert.Equal(("Untagged", "Enemy"), (lion.tag, elephants[0].tag));

        // Bringing the player to z 52, near the elephants, makes the lion run. Within 10 s the
        // mission completes with one roar and both elephants eating.
        player.transform.position = new Vector3(0, 0, 52);
        Host.Step();
        Assert.True(Playing(lion, "Run"));
        Assert.True(Until(() => GuiController.missionComplete, 10));
        Assert.True(Playing(lion, "roar") && Playing(elephants[0], "idleEat") && Playing(elephants[1], "idleEat"));
        Assert.Single(lion.GetComponent<AudioSource>().played);
    }

    [Fact]
    public void TheElephantsWalkTogetherAndFight()
    {
        // ELEPHANT1 sits 20 ahead inside a 12-unit box; ELEPHANT2 starts at the origin and walks
        // to it.
        GameObject one = Box(Make("ELEPHANT1", 0, 0, 20), 12, true), two = Box(Make("ELEPHANT2"), 1, true);
        one.AddComponent<Animation>();
        two.AddComponent<Animation>();
        two.AddComponent<elephantFinght>().otherElephant = one;
        Host.Run(1);
        Assert.True(Playing(two, "walk"));
        Assert.True(Until(() => Playing(one, "TuskComboAttack"), 20));
        Assert.True(Playing(two, "TuskComboAttack"));
        // Once both fight, ELEPHANT2 must not move over the next 2 s.
        float z = two.transform.position.z;
        Host.Run(2);
        Assert.Equal(z, two.transform.position.z);
    }

    /// <summary>
    /// Builds a survivor with AnimControllor, Animator, AudioSource and a light. The active flag
    /// lets a later survivor in a chain start hidden.
    /// </summary>
    static AnimControllor Survivor(string name, float x, bool active = true)
    {
        GameObject s = Box(Make(name, x, 0, 0, active), 4, true);
        s.AddComponent<Animator>();
        s.AddComponent<AudioSource>();
        var rescue = s.AddComponent<AnimControllor>();
        rescue.light = Make(name + "Light");
        return rescue;
    }

    [Fact]
    public void StayingWithASurvivorRescuesItOnceAndLeavingResetsTheCount()
    {
        // The second survivor at x 50 starts hidden and is chained as the first one's next.
        AnimControllor second = Survivor("Survivor2", 50, false), first = Survivor("Survivor1", 0);
        first.nextServivor = second.gameObject;
        GameObject player = Player();
        // 5 s of standing counts up, but stepping out to x 20 must reset the counter to 0.
        Host.Run(5);
        player.transform.position = new Vector3(20, 0, 0);
        Host.Step();
        Assert.Equal(0, first.counter);
        player.transform.position = Vector3.zero;
        // 11 s back in place is not yet enough. 0.2 s more must tag the survivor "served", switch
        // off its audio, collider and light, show the next survivor and set walk.
        Host.Run(11);
        Assert.True(first.tag == "Untagged" && !second.gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.Equal("served", first.tag);
        Assert.False(first.GetComponent<AudioSource>().enabled || first.GetComponent<BoxCollider>().enabled || first.light.activeSelf);
        Assert.True(second.gameObject.activeSelf && first.GetComponent<Animator>().GetBool("walk"));
        // Hiding the second survivor again must last, because the rescue fires only once.
        second.gameObject.SetActive(false);
        Host.Run(1);
        Assert.False(second.gameObject.activeSelf);
        // After 1 s of walking, the first survivor stands at x -1 facing yaw 180.
        Assert.Equal(-1, first.transform.position.x, 3);
        Assert.Equal(180, first.transform.eulerAngles.y, 1);

        // AnimatorControllers on the same object must set "sit on stair".
        first.gameObject.AddComponent<AnimatorControllers>();
        Host.Step();
        Assert.True(first.GetComponent<Animator>().GetBool("sit on stair"));
    }

    [Fact]
    public void TheCheckpointSniffsEachCarOpensTheBarrierAndMovesTheQueue()
    {
        Make("Model_Badguy");
        GameObject barrier = Make("Barrier");
        barrier.tag = "b_move";
        // The b_cube zone at z 15 is where the first car must stop and be sniffed; the barrier
        // tagged b_move turns on x.
        GameObject zone = Box(Make("b_cube", 0, 0, 15), 4, true);
        zone.AddComponent<AudioSource>();
        var sniff = zone.AddComponent<SniffingCar>();
        sniff.enabled = false;
        Box(Make("d_cube", 0, 0, 40), 4, true);
        // The cars start at z 0, -15 and -30, 15 apart, and move along z.
        moving_car[] cars = Enumerable.Range(1, 3).Select(i => Box(Make("car" + i, 0, 0, -15 * (i - 1)))).Select(c => c.AddComponent<moving_car>()).ToArray();
        foreach (moving_car car in cars) (car.axis, car.b_axis, car.angle) = ("z", "x", 90);
        Host.Run(1.1f);
        // After 1.1 s each has moved 15, so the front car stands in the zone at z 15.
        Assert.Equal(new[] { 15f, 0, -15 }, cars.Select(c => c.transform.position.z));
        Player(0, 0, 15);
        Assert.True(Until(() => cars[0].isCar1_Passed, 8));
        Assert.True(sniff.isAudioPlaying || zone.GetComponent<AudioSource>().isPlaying);
        Host.Run(1.1f);
        // After the sniff the barrier must stand at 90 degrees on x.
        Assert.Equal(90, barrier.transform.eulerAngles.x, 1);
        // Forcing counter to 31 for one step must log "ienumerator" exactly once. The old value is
        // then restored so the queue carries on.
        float sniffed = sniff.counter;
        sniff.counter = 31;
        Host.Step();
        Assert.Single(Host.Log, l => l == "ienumerator");
        sniff.counter = sniffed;
        // After the barrier lowers, cars two and three move up one slot each (to 15 and 0). The
        // first car must eventually be switched off.
        Assert.True(Until(() => barrier.transform.eulerAngles.x < 0.1f, 10));
        Host.Run(1.1f);
        Assert.Equal(new[] { 15f, 0 }, cars.Skip(1).Select(c => c.transform.position.z));
        Assert.True(Until(() => !cars[0].gameObject.activeSelf, 20));
    }
}
