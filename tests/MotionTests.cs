/*
 * Drives camera, steering, driving, projectile, pickup, zone, animal and effect components through
 * the host's frame clock, then checks positions, active flags, timers and played clips at chosen
 * times. Each test builds its objects with World's helpers and advances time with Host.Step,
 * Host.Run or Frames.Until. Where a component keeps its state in a static field, the test reads
 * that field directly. Collider contacts are arranged by placing sized boxes so that their extents
 * meet or miss.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Frames;

public class MotionTests : World
{
    [Fact]
    public void TheFollowCameraTakesTheDogCamerasPoseWhileTheJoystickIsIdle()
    {
        // The static flag is set before anything is built, so the first step already sees it.
        AttackRabbit.camActive = true;
        GameObject dogCamera = Make("DogCamera", 1, 2, 3), follow = Make("FollowCamera"), stick = Make("Joystick");
        dogCamera.transform.rotation = Quaternion.Euler(0, 90, 0);
        follow.AddComponent<CameraDogIdle>().dogMoveCamera = Make("DogMoveCamera", active: false);
        stick.AddComponent<JoystickEvent>();
        stick.AddComponent<TimerForJoystick>();
        // After a single step, the test expects the follow camera to have copied the dog camera's
        // position and yaw and switched it off. DogMoveCamera must still be findable, and the
        // joystick timer must sit at its idle value of 10.
        Host.Step();
        Assert.Equal(new Vector3(1, 2, 3), follow.transform.position);
        Assert.Equal(90, follow.transform.eulerAngles.y, 2);
        Assert.False(dogCamera.activeSelf);
        Assert.NotNull(Find("DogMoveCamera"));
        Assert.Equal(10, TimerForJoystick.timer);

        stick.SendMessage("OnPointerDown");
        // Holding the stick for one second should bring the dog camera back and make DogMoveCamera
        // unfindable. It should also count the timer down from 10 to 9, to three decimals.
        Host.Run(1);
        Assert.True(dogCamera.activeSelf);
        Assert.Null(Find("DogMoveCamera"));
        Assert.Equal(9, TimerForJoystick.timer, 3);
        stick.SendMessage("OnPointerUp");
        // Releasing the stick restores the idle state within one step.
        Host.Step();
        Assert.Equal(10, TimerForJoystick.timer);
        Assert.False(dogCamera.activeSelf);
    }

    [Fact]
    public void TheFlyCameraFliesItsWaypointsInALoop()
    {
        GameObject route = Make("Waypoints");
        // Two waypoints 60 units apart at z 60 are parented to the route object, so WaypointCam
        // can gather them as its children.
        foreach (var (x, z) in new[] { (0, 60), (60, 60) }) Make("Waypoint", x, 0, z).transform.parent = route.transform;
        route.AddComponent<WaypointCam>();
        var fly = Make("FlyCamera", 0, 0, -30).AddComponent<FlyCam>();
        fly.rotateSpeed = 3;
        // Concatenating the list with itself demands two laps, so the camera must also turn from
        // the last waypoint back to the first. Each point gets 30 seconds to come within 10 units,
        // and the position that fails becomes the assert message.
        foreach (Transform point in WaypointCam.waypoints.Concat(WaypointCam.waypoints))
            Assert.True(Until(() => Vector3.Distance(fly.transform.position, point.position) < 10, 30), point.position.ToString());
    }

    [Fact]
    public void TheWheelTurnsWithAFingerStopsAt500AndCentresItself()
    {
        Make("Wheel").AddComponent<Direction>();
        Host.Step();
        // The touches lie about 97 pixels from (153, 153) and go top, right, bottom, left, top,
        // right, bottom. Each quarter turn is 90 degrees clockwise, so the third touch reads -180
        // and the seventh would read -540, which the wheel caps at -500.
        var touches = new[] { (153, 250), (250, 153), (154, 56), (56, 153), (152, 250), (250, 153), (154, 56) };
        for (int i = 0; i < touches.Length; i++)
        {
            Host.Touches(new Touch { position = new Vector2(touches[i].Item1, touches[i].Item2), phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved });
            Host.Step();
            if (i == 2) Assert.Equal(-180, Direction.wheelAngle, 1.0);
        }
        Assert.Equal(-500, Direction.wheelAngle);
        // After release the wheel should return at 200 degrees per second, so -500 becomes -300
        // after one second. The next 1.6 seconds would overshoot to +20, so landing exactly on 0
        // shows that the return stops at centre.
        Host.Touches(new Touch { position = new Vector2(154, 56), phase = TouchPhase.Ended });
        Host.Step();
        Host.Run(1);
        Assert.Equal(-300, Direction.wheelAngle, 1);
        Host.Run(1.6f);
        Assert.Equal(0, Direction.wheelAngle);
    }

    [Fact]
    public void TheCarDrivesForwardAndAFingerDragMovesIt()
    {
        GameObject car = Make("Car");
        car.AddComponent<Rigidbody>().useGravity = false;
        car.AddComponent<CarControlScript>();
        // One second of driving without gravity should move the car 20 units along z.
        Host.Run(1);
        Assert.Equal(20, car.transform.position.z, 1);
        // A touch dragged 0.1 upward should shift the car 2 units down in y within one step, with
        // no sideways change.
        Host.Touches(new Touch { deltaPosition = new Vector2(0, 0.1f), phase = TouchPhase.Moved });
        Host.Step();
        Assert.Equal(-2, car.transform.position.y, 3);
        Assert.Equal(0, car.transform.position.x, 3);
    }

    [Fact]
    public void ABulletFliesTwoSecondsAndWhatLeavesTheViewIsDestroyed()
    {
        GameObject bullet = Make("Bullet");
        bullet.AddComponent<Bullet>();
        // After one second the bullet is at z 0.8. By 2.1 seconds its two-second life is over and
        // Find no longer returns it.
        Host.Run(1);
        Assert.Equal(0.8f, bullet.transform.position.z, 1);
        Host.Run(1.1f);
        Assert.Null(Find("Bullet"));

        // The camera sits at the origin and looks down +z by default, so the rock at z 10 stays in
        // view and is kept. Moving the rock to z -10 puts it behind the camera, and one step
        // removes it.
        Make("Camera").AddComponent<Camera>();
        GameObject rock = Make("Rock", 0, 0, 10);
        rock.AddComponent<Renderer>();
        rock.AddComponent<Destroyer>();
        Host.Run(1);
        Assert.NotNull(Find("Rock"));
        rock.transform.position = new Vector3(0, 0, -10);
        Host.Step();
        Assert.Null(Find("Rock"));
    }

    [Fact]
    public void ATouchedBarrelIsReplacedSevenSecondsLaterOnce()
    {
        // The barrel's size-2 trigger at z 1 spans z 0 to 2. The size-1 player box reaches 0.5
        // either way from its centre, so only the z 0 position overlaps, giving a single enter and
        // exit.
        GameObject barrel = Box(Make("Barrel", 0, 0, 1), 2, true);
        barrel.tag = "Barrel";
        barrel.AddComponent<InstantiateBarrel>();
        GameObject player = Player();
        Host.Step();
        foreach (float z in new[] { -5f, 0, -5 })
        {
            player.transform.position = new Vector3(0, 0, z);
            Host.Step();
        }
        // Three steps plus 6.8 seconds stay short of seven seconds, so the original barrel is
        // still the only tagged object. Another 0.3 seconds crosses seven, and the barrel must
        // then be replaced by exactly one clone at the original position.
        Host.Run(6.8f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Barrel"));
        Assert.Null(Find("Barrel(Clone)"));
        Host.Run(0.3f);
        Assert.Null(Find("Barrel"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Barrel"));
        Assert.Equal(new Vector3(0, 0, 1), Find("Barrel(Clone)").transform.position);
    }

    [Fact]
    public void AHitObjectIsReplacedAfterFiveSeconds()
    {
        // The crate's solid box spans z 4.5 to 5.5. The player at z 4.5 spans 4 to 5, touches it
        // for one step, then moves away.
        Box(Make("Crate", 0, 0, 5)).AddComponent<LoadObject>();
        GameObject player = Player();
        Host.Step();
        player.transform.position = new Vector3(0, 0, 4.5f);
        Host.Step();
        player.transform.position = Vector3.zero;
        // The crate must survive 4.9 seconds and be replaced by a clone at its own position by 5.1
        // seconds.
        Host.Run(4.9f);
        Assert.NotNull(Find("Crate"));
        Host.Run(0.2f);
        Assert.Null(Find("Crate"));
        Assert.Equal(new Vector3(0, 0, 5), Find("Crate(Clone)").transform.position);
    }

    [Theory]
    [InlineData("Player")]
    [InlineData("Box")]
    public void ABallThatHitsThePlayerOrABoxStopsAndReturnsAfterFiveSeconds(string tag)
    {
        // The ball starts 10 units away and moves toward the target at 5 units per second without
        // gravity. Both boxes are unit size, so contact comes near z 1, which the z < 2 check
        // allows for.
        GameObject ball = Box(Make("Ball", 0, 0, 10));
        var body = ball.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.velocity = new Vector3(0, 0, -5);
        ball.AddComponent<ResetPosition_Script>();
        // The theory runs once with each tag, so the ball must react the same way to a player and
        // to a box.
        Box(Make("Target")).tag = tag;
        Assert.True(Until(() => body.velocity == Vector3.zero, 3));
        Assert.True(ball.transform.position.z < 2);
        // The ball must stay where it stopped for just under five seconds, then be back at its
        // start by 5.1 seconds.
        Host.Run(4.9f);
        Assert.True(ball.transform.position.z < 2);
        Host.Run(0.2f);
        Assert.Equal(new Vector3(0, 0, 10), ball.transform.position);
    }

    [Fact]
    public void ZonesShowWaterShowTheStarAndCountTheBoatStay()
    {
        GameObject water = Make("Water", active: false), cube = Make("StarCube");
        // The water trigger spans z 8 to 12, the star's solid box z 19.5 to 20.5 and the boat
        // trigger z 28 to 32. The player is moved from one zone to the next.
        Box(Make("WaterZone", 0, 0, 10), 4, true).AddComponent<waterSurfaceExit>().water = new[] { water };
        Box(Make("Star", 0, 0, 20)).AddComponent<star>().cube = cube;
        var boat = Box(Make("Boat", 0, 0, 30), 4, true).AddComponent<boatStop>();
        GameObject player = Player();
        Host.Step();
        Assert.False(cube.activeSelf);
        player.transform.position = new Vector3(0, 0, 10);
        Host.Step();
        Assert.True(water.activeSelf);
        // At z 19.5 the player leaves the water zone, which hides the water, and touches the star,
        // which shows the cube.
        player.transform.position = new Vector3(0, 0, 19.5f);
        Host.Step();
        Assert.False(water.activeSelf);
        Assert.True(cube.activeSelf);
        player.transform.position = new Vector3(0, 0, 30);
        // The cube should hide about two seconds after the star touch. Meanwhile the boat counter
        // should grow about 4.5 per second of stay: 4.5 × 2.1 = 9.45, with 0.1 allowed either way.
        Host.Run(1.9f);
        Assert.True(cube.activeSelf);
        Host.Run(0.2f);
        Assert.False(cube.activeSelf);
        Assert.Equal(4.5 * 2.1, boat.counter, 0.1);
    }

    [Fact]
    public void AnimalsAndObjectsMoveAlongTheirPaths()
    {
        GameObject dog = Make("Dog"), stag = Make("Stag"), wolf = Make("Wolf"), guy = Make("BadGuy");
        GameObject[] targets = { Make("T1", 0, 0, 8), Make("T2", 8, 0, 0) };
        var patrol = dog.AddComponent<DogMoveAround>();
        (patrol.target1, patrol.target2) = (targets[0].transform, targets[1].transform);
        var walk = stag.AddComponent<stagmove>();
        (walk.target1, walk.target2) = (targets[0], targets[1]);
        wolf.AddComponent<Animation>();
        wolf.AddComponent<wolfWalk>();
        // The bad guy's points run from T1 to T2, and after one step it is expected at T2.
        guy.AddComponent<moving_bad_guy>().points = targets.Select(t => t.transform).ToArray();
        Host.Step();
        Assert.Equal(new Vector3(8, 0, 0), guy.transform.position);
        Assert.True(Playing(wolf, "Walk"));
        // The stag must land exactly on T1 within 5 seconds, then exactly on T2 within 7.
        Assert.True(Until(() => (stag.transform.position - targets[0].transform.position).magnitude == 0, 5));
        Assert.True(Until(() => (stag.transform.position - targets[1].transform.position).magnitude == 0, 7));
        // The dog patrols T1, T2 and back to T1, with each leg allowed 15 seconds and a one-unit
        // margin.
        foreach (GameObject t in new[] { targets[0], targets[1], targets[0] })
            Assert.True(Until(() => (dog.transform.position - t.transform.position).magnitude < 1, 15));
        // The wolf's x is checked after all the earlier waiting plus 30 more seconds, to two
        // decimals.
        Host.Run(30);
        Assert.Equal(15, wolf.transform.position.x, 2);
    }

    [Fact]
    public void TheDogChangesItsAnimationEveryThreeSecondsAndBarksEveryFive()
    {
        GameObject dog = Make("Dog");
        dog.AddComponent<Animation>();
        var voice = dog.AddComponent<AudioSource>();
        dog.AddComponent<DogAnimations>();
        dog.AddComponent<DogBarkingSound>().barking = new[] { new AudioClip(), new AudioClip() };
        string[] clips = { "idle1", "Traping", "Eating01", "Fight Idle" };
        int changes = 0;
        string last = null;
        // If each step is 0.02 seconds, as Until assumes, 1000 steps cover 20 seconds. That gives
        // four barks at five-second spacing and a clip change about every three seconds. A switch
        // to the same clip is not counted, hence the loose 2 to 7 range.
        for (int i = 0; i < 1000; i++)
        {
            Host.Step();
            string now = clips.FirstOrDefault(c => Playing(dog, c));
            if (now != last) { changes++; last = now; }
        }
        Assert.NotNull(last);
        Assert.InRange(changes, 2, 7);
        Assert.Equal(4, voice.played.Count);
    }

    [Fact]
    public void AFloaterBobsAboutTheWaterLevel()
    {
        GameObject buoy = Make("Buoy", 0, 5, 0);
        buoy.AddComponent<Rigidbody>();
        var floater = buoy.AddComponent<Floater>();
        (floater.waterLevel, floater.floatHeight, floater.bounceDamp) = (0, 2, 0.05f);
        // The buoy is dropped from y 5 with a float height of 2 over water level 0. It must first
        // sink below 0.5 within 5 seconds, then after 20 more seconds settle within 0.2 of the
        // water level and nearly stop.
        Assert.True(Until(() => buoy.transform.position.y < 0.5f, 5));
        Host.Run(20);
        Assert.InRange(buoy.transform.position.y, -0.2f, 0.2f);
        Assert.InRange(buoy.GetComponent<Rigidbody>().velocity.magnitude, 0, 0.5f);
    }

    [Fact]
    public void EffectsScrollWanderBlinkAndHide()
    {
        GameObject sea = Make("Sea"), radio = Make("Radio"), sign = Make("Sign"), smoke = Make("Smoke");
        sea.AddComponent<Renderer>();
        sea.AddComponent<scrollUv>();
        var volume = radio.AddComponent<AudioSource>();
        radio.AddComponent<ChangeAudioVolume>();
        sign.AddComponent<blinging>();
        smoke.AddComponent<DestroyIt>();
        var heard = new System.Collections.Generic.HashSet<float>();
        // The volume must stay within 0 to 1 on every step and take more than three distinct
        // values over 100 steps.
        for (int i = 0; i < 100; i++)
        {
            Host.Step();
            Assert.InRange(volume.volume, 0, 1);
            heard.Add(volume.volume);
        }
        Assert.True(heard.Count > 3);
        // After those 100 steps the sea texture's x offset is expected at 2, to two decimals.
        Assert.Equal(2, sea.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x, 2);
        // The sign must switch off and then back on, each within one second.
        Assert.True(Until(() => !sign.activeSelf, 1));
        Assert.True(Until(() => sign.activeSelf, 1));
        smoke.SendMessage("HideObj");
        Assert.False(smoke.activeSelf);
    }
}
