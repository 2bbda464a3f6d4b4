/*
 * Makes this object respawn once: the first Player trigger entry spawns a hidden copy at the start
 * position, shows it 7 seconds later and destroys the original.
 */
using UnityEngine;
using System.Collections;

public class InstantiateBarrel : MonoBehaviour
{
    private GameObject obj;
    private Vector3 pos;
    private bool objectcreated = true;
    public bool isDestroy = false;

    void Awake()
    {
        // Each spawned copy runs Awake, so it starts re-armed for its own single respawn.
        objectcreated = true;
    }

    // Use this for initialization
    void Start()
    {
        obj = this.gameObject;
        pos = this.transform.position;
    }

    void OnTriggerEnter(Collider col)
    {
        //for one time only
        if (col.transform.tag == "Player")
        {
            if (objectcreated == true)
            {
                StartCoroutine(waittoLoad());
                objectcreated = false;
            }

        }

    }

    IEnumerator waittoLoad()
    {
        GameObject clone = Instantiate(obj, pos, Quaternion.identity) as GameObject;
        clone.SetActive(false);

        yield return new WaitForSeconds(7f);
        clone.SetActive(true);
        Destroy(this.gameObject);
    }
}
