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
// Each collision starts its own 2-second timer. An earlier timer can hide the cube before a later
// hit's 2 seconds are up.
cube.SetActive(true);
StartCoroutine(wait());
}
IEnumerator wait()
{
yield return new WaitForSeconds(2);
cube.SetActive(false);

}
}
