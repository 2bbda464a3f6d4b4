/*
 * Draws the main menu with immediate-mode GUI in a 1024 by 768 layout scaled to the screen. The
 * play button plays a click sound, waits a second, shows the Android activity indicator and loads
 * the GamePlay scene; the other two buttons play the sound and open store pages.
 */
using UnityEngine;
using System.Collections;

public class MenuScript : MonoBehaviour {
	
	private Vector3 scale;
	private float originalWidth = 1024;
	private float originalHeight = 768;
	public bool play = false;
	
	public AudioClip sound;
	public Texture logo;
	
	
	public GUIStyle playbtn;
	public GUIStyle morebtn;
	public GUIStyle ratebtn;
	
	
	void Awake()
	{
		// Time.timeScale carries over from earlier scenes; restoring it lets the scaled one-second
		// wait in waitforloading elapse.
		Time.timeScale = 1;
	}
	
	void start()
	{
		Time.timeScale = 1;
		 GetComponent<AudioSource>().Play();
		
		
	}
	void OnGUI()
	{ Debug.Log(" Time sace is "+Time.timeScale);
		// E.g. on a 2048 by 1536 screen both factors are 2; a different aspect ratio stretches the
		// layout unevenly.
		scale.x = Screen.width/originalWidth;
		scale.y = Screen.height/originalHeight;
		scale.z = 1;
		
		// Saved so the scaling applies only to this menu and is restored at the end of OnGUI.
		Matrix4x4 svMat = GUI.matrix;
		
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
//Logo of game
		
		GUI.DrawTexture( new Rect((originalWidth/2)-240,70,480,200),logo);
		
		if(GUI.Button(new Rect(originalWidth/2-114,originalHeight/2+40,228,94),"",playbtn))
		{
			StartCoroutine(waitforloading());
		}
		
		
		if(GUI.Button(new Rect(originalWidth/2-320,originalHeight/2+220,210,80),"",morebtn))
		{
			GetComponent<AudioSource>().PlayOneShot(sound);
		 Application.OpenURL("https://play.google.com/store/apps/developer?id=Placeholder+Dev");
			
		}
		
		if(GUI.Button(new Rect(originalWidth/2+110,originalHeight/2+220,210,80),"",ratebtn))
		{
			GetComponent<AudioSource>().PlayOneShot(sound);
		 Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
			
		}
		
		GUI.matrix = svMat;
	}
	
	
	
	IEnumerator waitforloading()
	{
		
		 GetComponent<AudioSource>().PlayOneShot(sound);
		
		yield return new WaitForSeconds(1);
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		Application.LoadLevel("GamePlay");
		
	}
}
