/*
 * Runs one enemy's melee fight with the player and reports the outcome through GuiController's
 * static flags. Each frame the agent chases followPoint once findkutta is set, and within stopping
 * distance it starts a random 2-second attack, also retried every 2 seconds after the player
 * enters the trigger. While the player stays inside, a once-per-second check deducts power from
 * whichever side is playing Attack Jump and shrinks its bar. When a power falls below 10, the
 * matching flag is set and the component disables itself.
 */
using UnityEngine;
using System.Collections;

public class wolfsFight : MonoBehaviour
{
    int powerEnemy;
    int powerPlayer;
    public GameObject player;
    public GameObject followPoint;
    public GameObject AlphaPower;
    float distance;
    public bool onceAttack = false;
    bool isAttack;
    bool isAlphaAttack;
    UnityEngine.AI.NavMeshAgent NMA;
    public AudioClip[] audioClip;
    public RectTransform objectRectTransform;
    void Start()
    {
        // powerPlayer is per instance, so it counts only the hits this enemy lands.
        powerPlayer = 100;
        powerEnemy = 100;
        NMA = GetComponent<UnityEngine.AI.NavMeshAgent>();
        // Missing references fall back to scene lookups by the names PlayerPower and Player, so
        // those objects must exist by then.
        if (!objectRectTransform)
        {
            objectRectTransform = GameObject.Find("PlayerPower").GetComponent<RectTransform>();
        }
        isAttack = false;
        if (!player)
        {
            player = GameObject.Find("Player");
        }

    }

    void fightRepeat()
    {
        // isAlphaAttack is set before randomAttack's first yield, so the direct calls from Update
        // and the repeating invoke cannot stack two attacks.
        if (!isAlphaAttack)
        {
            StartCoroutine("randomAttack");
        }
    }


    IEnumerator randomAttack()
    {
        isAlphaAttack = true;
        // Range with int bounds excludes the maximum, so random is 0 or 1 and each attack type has
        // even odds; only Attack Jump can damage the player in OnTriggerStay.
        int random = Random.Range(0, 2);
        if (random == 1)
        {
            transform.GetComponent<Animation>().Play("Attack Jump");
            // audioClip needs at least three entries: 0 for the jump, 1 for the normal attack and
            // the player's death, 2 for the win.
            GetComponent<AudioSource>().PlayOneShot(audioClip[0]);
        }
        else
        {
            transform.GetComponent<Animation>().Play("Attack");
            GetComponent<AudioSource>().PlayOneShot(audioClip[1]);
        }
        yield return new WaitForSeconds(2);
        isAlphaAttack = false;
        // Keeps the end pose if the level ended during the attack.
        if (!GuiController.gameOver && !GuiController.missionComplete)
        {
            transform.GetComponent<Animation>().Play("Idled");
        }
    }
    void Update()
    {
        distance = (followPoint.transform.position - transform.position).magnitude;
        if (!isAttack)
        {
            if (powerPlayer < 10)
            {

                if (!GuiController.gameOver)
                {

                    GetComponent<AudioSource>().PlayOneShot(audioClip[1]);
                    player.transform.GetComponent<Animation>().Play("Death01");
                    GuiController.strGameOverReason = "You die..!";
                    GuiController.gameOver = true;
                    isAttack = true;
					onceAttack =false;
                    CancelInvoke("fightRepeat");
                    // Disabling this component triggers OnDisable, which leaves this winning wolf
                    // standing.
                    transform.GetComponent<wolfsFight>().enabled = false;
                    transform.GetComponent<BoxCollider>().enabled = false;
                    Debug.Log("game over");
                }
            }
            // Example: a non-LION enemy loses 20 per hit, 100→80→60→40→20→0, so the fifth hit ends
            // the fight; a LION needs ten hits of 10.
            if (powerEnemy < 10)
            {
                if (!GuiController.missionComplete)
                {
                    CancelInvoke("fightRepeat");
                    GetComponent<AudioSource>().PlayOneShot(audioClip[2]);
                    GuiController.missionComplete = true;
                    isAttack = true;
					onceAttack =false;
                    Debug.Log("mission complete");
                    transform.GetComponent<BoxCollider>().enabled = false;
                    transform.GetComponent<wolfsFight>().enabled = false;
                }
            }
        }
        if (GuiController.findkutta)
        {
            NMA.destination = followPoint.transform.position;
        }   
        // Attack range is the agent's stopping distance measured to followPoint, not to the
        // player.
        if (distance <= NMA.stoppingDistance)
        {
            fightRepeat();
        }
        else
        {
            transform.GetComponent<Animation>().Play("Run");
        }

        // The end flags are static, so every enemy cancels its repeating attack once any one of
        // them ends the fight.
        if (GuiController.gameOver || GuiController.missionComplete)
        {
            CancelInvoke("fightRepeat");
        }

    }

    void OnTriggerEnter(Collider colider)
    {

        if (colider.transform.tag == "Player")
        {
            Debug.Log("fightstart");
            // First attempt after 1 second, then every 2 seconds, matching the attack's 2-second
            // lock.
            InvokeRepeating("fightRepeat", 1, 2);
        }
    }

    void OnTriggerStay(Collider colider)
    {
        // OnTriggerStay fires every physics step; onceAttack, set synchronously at the start of
        // onceAttackFalseAgain, limits damage checks to one per second of contact.
        if (colider.transform.tag == "Player" && !onceAttack)
        {
            Debug.Log(" collider player");
            if (player.transform.GetComponent<Animation>().IsPlaying("Attack Jump"))
            {
                if (transform.name == "LION")
                {

                    powerEnemy = powerEnemy - 10;
                    AlphaPower.transform.localScale = new Vector3(AlphaPower.transform.localScale.x -0.17f, AlphaPower.transform.localScale.y, AlphaPower.transform.localScale.z);
                }
                else
                {

                    powerEnemy = powerEnemy - 20;
                    AlphaPower.transform.localScale = new Vector3(AlphaPower.transform.localScale.x -0.3f, AlphaPower.transform.localScale.y, AlphaPower.transform.localScale.z);
                }

            }
                            // Player power drops 15 per enemy jump: after six hits it is 10, and
                            // the seventh takes it to -5, under the game-over threshold.
                            if (transform.GetComponent<Animation>().IsPlaying("Attack Jump"))
                            {

                                powerPlayer = powerPlayer - 15;
                                objectRectTransform.sizeDelta = new Vector2(objectRectTransform.rect.width - 15, objectRectTransform.rect.height);

                            }
            StartCoroutine("onceAttackFalseAgain");
        }

    }

    IEnumerator onceAttackFalseAgain()
    {

        onceAttack = true;
        yield return new WaitForSeconds(1);
        onceAttack = false;

    }

    void OnTriggerExit(Collider colider)
    {
        if (colider.transform.tag == "Player")
        {
            transform.GetComponent<Animation>().Play("Run");
        }
    }

    void death()
    {
        transform.GetComponent<Animation>().Stop();
        transform.GetComponent<Animation>().Play("Death01");

    }

    void OnDisable()
    {
        // Runs whenever the component is disabled, including at both end states; the wolf falls
        // only when its own power ran out.
        if (powerEnemy < 10)
        {
            transform.GetComponent<Animation>().Stop();
            transform.GetComponent<Animation>().Play("Death01");
        }
        Debug.Log("ondisable");
    }
}
