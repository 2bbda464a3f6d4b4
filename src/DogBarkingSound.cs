using UnityEngine;

public class DogBarkingSound : MonoBehaviour {

    public AudioClip[] barking;

    void Start()
    {
        InvokeRepeating("Barking", 1.0f, 5.0f);
    }
    void Barking()
    {
        // Integer Range(0,2) yields only 0 or 1, so barking needs at least two clips.
        GetComponent<AudioSource>().PlayOneShot(barking[Random.Range(0,2)]); 
    }
}
