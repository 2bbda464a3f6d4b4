/*
 * Main menu controller: keeps the screen awake, quits on Escape, and routes UI button names to the
 * loading screen, a contact panel, or AndroidTool calls.
 */
using UnityEngine;

public class MainMenu_Script : MonoBehaviour {

	public GameObject loading;
	public GameObject VideoADMainMenu;
	public GameObject VideoADDogSelect;

	public GameObject BlackAD1;
	public GameObject kefuyouxiang;

	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		
	}
	void Update () 
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Application.Quit();
		}
	}


	public void GiftBtnClick()
	{
		print ("显示");
		VideoADMainMenu.SetActive (true);

	}

	public void closeKefu()
	{
		kefuyouxiang.SetActive (false);
	}



	public void BtnController(string btnName)
	{
		switch(btnName)
		{
			case "Play":
			// Enabling loading loads whatever LevelSelection_Script.loadedLevelName already holds;
			// this menu does not set it.
			loading.SetActive(true);
			this.gameObject.SetActive(false);
			Debug.Log ("!!");
			AndroidTool.single.Ad2Func();
			break;
			
			case "Rate":
			break;
			
		    case "kefu":
			kefuyouxiang.SetActive(true);
			// The contact panel hides itself two seconds later through closeKefu.
			this.Invoke("closeKefu",2f);
			break;
			
		     case "MoreGame":
			AndroidTool.single.MoreGame();
			break;
			
		    case "YinSi":
	        AndroidTool.single.TimerAD();
			break;	
			
	
		}

	}


}
