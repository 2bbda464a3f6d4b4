/*
 * Gives every test a fresh world and the helpers to build it. The constructor clears the host and
 * several static game flags, then registers scenes, so those values do not carry over from an
 * earlier test. Parallel test runs are turned off for the assembly because all tests share this
 * static state. Make, Box and Player build objects with positions, collider sizes and tags, and
 * Frames.Until steps time until a condition holds.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world; layouts are built the way a scene holds them.</summary>
public abstract class World
{
    protected World()
    {
        Host.Reset();
        GuiController.pause = GuiController.gameOver = GuiController.missionComplete = GuiController.findkutta = false;
        PlayerSelection_Script.Z = PlayerSelection_Script.BIKEIndex = 0;
        LevelSelection_Script.loadedLevelName = null;
        // GAME_CHANNEL lives in the process environment, which outlives each test, so it is
        // cleared here.
        Environment.SetEnvironmentVariable("GAME_CHANNEL", null);
        Scenes.Register();
    }

    protected static void Load(string scene)
    {
        Host.LoadScene(scene);
        // The extra step means a test starts one frame after the scene loads.
        Host.Step();
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static void Send(string name, string method, string arg = null) => Find(name).SendMessage(method, arg);
    /// <summary>
    /// Counts only log lines exactly equal to "[activity] " followed by the call.
    /// </summary>
    protected static int Asked(string call) => Host.Log.Count(l => l == "[activity] " + call);

    protected static GameObject Make(string name, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var g = new GameObject(name);
        g.SetActive(active);
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    protected static GameObject Box(GameObject g, float size = 1, bool trigger = false)
    {
        var box = g.AddComponent<BoxCollider>();
        // The box is a cube with edges of length size, so size 1 reaches 0.5 either way from the
        // object's centre.
        box.size = Vector3.one * size;
        box.isTrigger = trigger;
        return g;
    }

    protected static GameObject Player(float x = 0, float y = 0, float z = 0)
    {
        GameObject p = Box(Make("Player", x, y, z));
        p.tag = "Player";
        // The Animation component lets Playing check clips on the player.
        p.AddComponent<Animation>();
        return p;
    }

    protected static bool Playing(GameObject g, string clip) => g.GetComponent<Animation>().IsPlaying(clip);
}

public static class Frames
{
    /// <summary>Steps frames until the condition holds, at most that many seconds.</summary>
    public static bool Until(Func<bool> done, float seconds)
    {
        // Each pass stands for one 0.02-second step, so 3 seconds allows 150 steps. The condition
        // is checked before every step and once more after the last, so false comes back only if
        // it never held.
        for (int i = 0; i < seconds / 0.02f; i++)
        {
            if (done()) return true;
            Host.Step();
        }
        return done();
    }
}
