using UnityEngine;

public class DogBarkingSound : MonoBehaviour {

    public AudioClip[] barking;

    void Start()
    {
        InvokeRepeating("Barking", 1.0f, 5.0f);
    }
    void Barking()
    {
        // Integer Range excludes the max, so any of the barking clips can play.
        GetComponent<AudioSource>().PlayOneShot(barking[Random.Range(0,barking.Length)]); 
    }
}
