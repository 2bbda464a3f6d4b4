/*
 * Runs the dog's trigger-based hunt. Entering or staying inside an Enemy-tagged trigger plays
 * attack and eating animations, switches off the prey's movement components and later hides the
 * prey. The static camActive flag is shared with CameraDogIdle: it is cleared while a rabbit is
 * being eaten, which keeps the moving-dog camera off, and set again on trigger exit or at the end
 * of disableChild. On levels 1 and 7, once GuiController.findkutta is set and no active Rabbit
 * remains, Update reveals cube. Touching cube swaps rabit for the deadRabbit objects and schedules
 * gameOver, which flags the mission complete.
 */
using UnityEngine;
using System.Collections;

public class AttackRabbit : MonoBehaviour
{

    /// <summary>
    /// Goes up once per OnTriggerStay call with any Enemy not named STAG, including Cube, and is
    /// reset only by disableChild.
    /// </summary>
    public float counter;
    public float c;
    public GameObject camFront;
    public GameObject camIdle;
    public GameObject rabit;
    public GameObject cube;
    /// <summary>
    /// Static, so it is shared by every instance and read by CameraDogIdle; false means the front
    /// camera owns the view.
    /// </summary>
    public static bool camActive;
    public GameObject[] deadRabbit;
    // Use this for initialization
    void Start()
    {
        // Statics keep their value across scene loads, so Start restores the default.
        camActive = true;
        for (int i = 0; i < deadRabbit.Length; i++)
        {
            deadRabbit[i].SetActive(false);
        }
        counter = 0.0f;
        c = 0.0f;


    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("SelectLevel") == 1 || PlayerPrefs.GetInt("SelectLevel") == 7)
        {
            if (GuiController.findkutta)
            {
                // GameObject.Find returns only active objects, so a rabbit hidden by disableChild
                // counts as gone.
                if (GameObject.Find("Rabbit") == null)
                {
                    cube.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Plays Eating, hides the stag after 5 s and sets missionComplete 1 s later. OnTriggerStay can
    /// start another run on each qualifying physics step, and every run ends in the same state.
    /// </summary>
    IEnumerator StagDistroy(Collider stag)
    {
        gameObject.transform.GetComponent<Animation>().Play("Eating");
        yield return new WaitForSeconds(5);
        stag.gameObject.SetActive(false);
        yield return new WaitForSeconds(1);
        GuiController.missionComplete = true;
    }

    /// <summary>
    /// Any collider leaving, not only a rabbit, gives the view back to the moving camera.
    /// </summary>
    void OnTriggerExit(Collider c)
    {
        camActive = true;
    }
    void OnTriggerStay(Collider c)
    {
        if (c.transform.tag == "Enemy")
        {
            if (c.transform.name != "STAG")
            {
                counter++;

                if (c.transform.name != "Cube")
                {
                    if (c.transform.name == "Rabbit")
                    {
                        gameObject.GetComponent<Animation>().Play("Eating");
                        camFront.SetActive(true);
                        camActive = false;

                        // Stay calls come once per physics step, so at Unity's default 0.02 s
                        // step, 60 calls is about 1.2 s. Calls keep starting disableChild until it
                        // hides the rabbit.
                        if (counter > 60)
                        {
                            StartCoroutine(disableChild(c));

                        }
                    }
                }
            }
            if (c.transform.name == "STAG")
            {
                // The stag can be killed only while the dog is mid Attack Jump. Switching off
                // destinationPoint marks it as caught for the check below.
                if (gameObject.transform.GetComponent<Animation>().IsPlaying("Attack Jump"))
                {
                    c.transform.GetComponent<Animation>().Play("idle2");
                    c.transform.GetComponent<Animation>().Play("death");
                    gameObject.transform.GetComponent<Animation>().Play("Eating");
                    c.GetComponent<AudioSource>().enabled = true;
                    c.GetComponent<destinationPoint>().enabled = false;
                }
                // The check reads the component state, so it also holds on later stay calls after
                // the jump has ended.
                if (!c.GetComponent<destinationPoint>().enabled)
                {
                    StartCoroutine("StagDistroy", c);
                }
            }

        }
    }

    /// <summary>
    /// Called by name through Invoke, 3 s after the cube is touched.
    /// </summary>
    void gameOver()
    {
        for (int i = 0; i < deadRabbit.Length; i++)
        {
            deadRabbit[i].SetActive(false);
        }
        GuiController.missionComplete = true;
    }
    void OnTriggerEnter(Collider collider)
    {
        if (collider.transform.tag == "Enemy")
        {
            // Switching off EnemyAI and the NavMeshAgent freezes the rabbit in place, so
            // OnTriggerStay can keep counting until it is eaten.
            if (collider.transform.name == "Rabbit")
            {
                gameObject.GetComponent<Animation>().Play("Hit Up");
                collider.GetComponent<Animation>().Play("death");
                collider.GetComponent<EnemyAI>().enabled = false;
                collider.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                collider.GetComponent<AudioSource>().enabled = true;

            }
            if (collider.transform.name == "Cube")
            {
                if (GameObject.Find("Rabbit") == null)
                {
                    rabit.SetActive(false);
                    for (int i = 0; i < deadRabbit.Length; i++)
                    {
                        deadRabbit[i].SetActive(true);
                    }
                    if (PlayerPrefs.GetInt("SelectLevel") == 1)
                    {
                        // Only level 1 animates the Alpha object; level 7 skips straight to the
                        // delayed gameOver.
                        GameObject.Find("Alpha").GetComponent<Animation>().Play("start & End Eating");
                    }
                    Invoke("gameOver", 3);

                }
            }
        }
    }


    /// <summary>
    /// After 2 s it hides the eaten rabbit, shows rabit, restores the camera flag and zeroes
    /// counter so another rabbit starts its own count from 0.
    /// </summary>
    IEnumerator disableChild(Collider g)
    {
        yield return new WaitForSeconds(2);
        g.gameObject.SetActive(false);
        rabit.SetActive(true);
        camFront.SetActive(false);
        camActive = true;
        counter = 0;
    }


}
