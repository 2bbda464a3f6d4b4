/*
 * Counts the static activationTime down, which gets no start value here, once
 * SniffingDetection.timerStart is raised and while neither GuiController.gameOver nor
 * missionComplete is set. Whole seconds left are shown in countdownTotalText. From 6 s down a
 * warning clip plays about once a second. Reaching zero sets the game-over reason and, 2 s later,
 * GuiController.gameOver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BombDisposeTimer : MonoBehaviour
{

    public Text countdownTotalText;
    public AudioClip sound;
    public bool soundController;
    public static float activationTime;
    public static int noOfDetections;
    public bool hurryUpAudioPlayOnce;
    public bool timeUpAudioPlayOnce;

    private void Start()
    {

        soundController = false;
        // Static, so it is reset here to avoid carrying a count over from an earlier scene.
        noOfDetections = 0;

    }

    // Update is called once per frame
    private void Update()
    {
        if (!GuiController.gameOver)
        {
            if (!GuiController.missionComplete)
            {
                if (SniffingDetection.timerStart)
                {
                    // The text changes only above 1 s. For example, 1.4 shows "1s", and that stays
                    // on screen until the time reaches zero.
                    if (activationTime > 1)
                    {
                        countdownTotalText.text = (int)activationTime + "s";
                        if (activationTime <= 6)
                        {
                            // WaitforSound holds soundController for 1 s, so the clip plays at
                            // most once a second rather than every frame.
                            if (!soundController)
                            {
                                StartCoroutine(WaitforSound());
                            }
                        }
                    }
                    activationTime -= Time.deltaTime;
                    if (activationTime <= 0)
                    {

                        // The int cast truncates toward zero, so a value such as -0.02 shows "0s".
                        // Each later frame dips below zero again and comes back here.
                        countdownTotalText.text = (int)activationTime + "s";
                        GuiController.strGameOverReason = "Time Over!";
                        activationTime = 0;
                        if (!timeUpAudioPlayOnce)
                        {
                            StartCoroutine(TimeUp());
                        }
                    }
                }
            }

        }
    }

    IEnumerator WaitforSound()
    {
        soundController = true;
        GetComponent<AudioSource>().PlayOneShot(sound);
        yield return new WaitForSeconds(1);
        soundController = false;
    }

    /// <summary>
    /// The flag is set before the wait so the frames during those 2 s do not start TimeUp again.
    /// </summary>
    IEnumerator TimeUp()
    {
        timeUpAudioPlayOnce = true;
        yield return new WaitForSeconds(2);
        GuiController.gameOver = true;
    }



}
