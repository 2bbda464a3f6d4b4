using UnityEngine;
using System.Collections;

public class star : MonoBehaviour {

public GameObject cube;
void Start () 
{
cube.SetActive(false);
}
void OnCollisionEnter(Collision collision) 
{
// Each collision restarts the 2-second timer, so the cube shows for 2 seconds after the last hit.
cube.SetActive(true);
StopAllCoroutines();
StartCoroutine(wait());
}
IEnumerator wait()
{
yield return new WaitForSeconds(2);
cube.SetActive(false);

}
}
