/*
 * Turns this object toward successive entries of target and pauses on reaching each one, playing
 * animation clips chosen by the object's name. Update runs the behaviour only when OnEnable found
 * a NavMeshAgent. Within 1 unit of a target, the Wait coroutine plays a roar or idle clip, waits
 * three seconds, advances targetIndex and resumes the walk or run clip. The isStop flag keeps a
 * second coroutine from starting during that pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class EnemyAI : MonoBehaviour {
    
    private NavMeshAgent agent;
    public Transform[] target;
    public Animator anim;
    private int targetIndex;
    private GameObject hitTarget;
    private float rotationSpeed = 3;

    private bool isStop = false;

    // Use this for initialization
    void Start () {


  
        if (gameObject.transform.name == "Rabbit")
        {
            transform.GetComponent<Animation>().Play("run");
        }
        else
        {
            transform.GetComponent<Animation>().Play("walk");
        }

        gameObject.transform.localScale = new Vector3(1, 1, 1);

    }

    private void OnEnable () {
        // Each re-enable restarts the route from the first target.
        targetIndex = 0;
        agent = GetComponent<NavMeshAgent>();
	}

    IEnumerator Wait()
    {
        isStop = true;

        if (transform.name == "LION")
        {
            transform.GetComponent<Animation>().Play("roar");
        }
        else
        {
            transform.GetComponent<Animation>().Play("idle1");
        }

        yield return new WaitForSeconds(3);

        // The index moves on only after the pause, so the distance check keeps passing meanwhile
        // and isStop is what blocks repeat coroutines.
        targetIndex++;

        if (gameObject.transform.name == "Rabbit")
        {
            transform.GetComponent<Animation>().Play("run");
        }
        else
        {
            transform.GetComponent<Animation>().Play("walk");
        }

        isStop = false;
    }

    // Update is called once per frame
    void Update () {

        if (agent)
        {
            EnemiesBehaviour();
        }
	}

    void EnemiesBehaviour()
    { 
        // Needs at least one entry in target, since index 0 is read every frame.
        float distance = (target[targetIndex].position - transform.position).magnitude;

        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target[targetIndex].position - transform.position), rotationSpeed * Time.deltaTime);

        if (distance < 1)
        {  
            // With three targets, indices 0 and 1 each trigger a pause, while index 2 wraps
            // straight back to 0 without one.
            if (targetIndex < target.Length - 1)
            {  
                if (!isStop)
                {
                    StartCoroutine("Wait");
                }
            }
            else
            {
                targetIndex = 0;
            }
        }
    }
}
