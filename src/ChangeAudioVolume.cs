/*
 * Every 0.1 s, changes the AudioSource volume by a random step of up to 0.3 either way, which
 * makes the sound flicker.
 */
using UnityEngine;

public class ChangeAudioVolume : MonoBehaviour {

	private float volumeVar = 0.0f;

	void Start ()
	{
		InvokeRepeating ("Change",0.0f,0.1f);
	}

	void Change ()
	{
		int i =Random.Range(0,6);
		if (i == 0)
		{
			volumeVar = volumeVar + 0.1f;
		}
		if(i==1)
		{
			volumeVar = volumeVar + 0.2f;
		}
		if(i==2)
		{
			volumeVar = volumeVar + 0.3f;
		}
		if(i==3)
		{
			volumeVar = volumeVar - 0.1f;
		}
		if(i==4)
		{
			volumeVar = volumeVar - 0.3f;
		}
		if(i==5)
		{
			volumeVar = volumeVar - 0.2f;
		}

		// Out-of-range values bounce back inside: 0.1 - 0.3 = -0.2 becomes 0.1, and 0.9 + 0.3 =
		// 1.2 becomes 0.9.
		if (volumeVar < 0.0f)
		{
			volumeVar = 0.1f;
		}
		else if (volumeVar > 1.0f)
		{
			volumeVar = 0.9f;
		}
		GetComponent<AudioSource>().volume = volumeVar;
	}
}
