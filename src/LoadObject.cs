/*
 * Five seconds after each Player collision, destroys this object and instantiates a copy at its
 * starting position.
 */
using UnityEngine;
using System.Collections;

public class LoadObject : MonoBehaviour
{
    private Vector3 pos;
    private GameObject obj;

    void Start()
    {
        pos = this.transform.position;
        obj = this.gameObject;
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.transform.tag == "Player")
        {
            Debug.Log("collider");
            StartCoroutine(waittoLoad());
        }
    }


    IEnumerator waittoLoad()
    {
        yield return new WaitForSeconds(5);
        // Destroy takes effect at the end of the frame, so obj can still be copied on the next
        // line.
        Destroy(this.gameObject);
        Instantiate(obj, pos, Quaternion.identity);
    }
}
