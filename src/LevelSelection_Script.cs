/*
 * Drives the level select screen: Start seeds per-level unlock flags in PlayerPrefs and hides the
 * lock overlay of each level whose flag is 1. BtnController either starts an unlocked level or
 * asks AndroidTool for a video whose callback unlocks it. Starting a level stores a zero-based
 * index in SelectLevel and enables loading, which loads loadedLevelName.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection_Script : MonoBehaviour {

	public GameObject GiftButton;
	public GameObject[] UnLockedButton;
	public GameObject[] LockedButton;
	public GameObject loading;
	public GameObject Menu;
	public static string loadedLevelName;

	public GameObject VDpanel;
	public string aa;
	private int chosenLevel;

	void Start () {


		// Seeding only happens when Level1 is missing; it writes 0 to Level1 through Level(n-1),
		// where n is the UnLockedButton count.
		if(!PlayerPrefs.HasKey("Level1"))
		{
			PlayerPrefs.SetInt("Level1",0);
			for(int i=1;i<UnLockedButton.Length;i++)
			{
				PlayerPrefs.SetInt("Level"+i.ToString(),0);
			}
		}
		
		for(int i=0;i<UnLockedButton.Length;i++) 
		{
			UnLockedButton[i].SetActive(true);
		}
		
		for(int i=1;i<=LockedButton.Length;i++)
		{
			// A missing key defaults to 1, so a level with no stored flag counts as unlocked; key
			// Level i controls LockedButton[i-1].
			if(PlayerPrefs.GetInt("Level"+i.ToString(),1)==1)
			{
				LockedButton[i-1].SetActive(false);
			}
		}
		
		if (PlayerPrefs.GetString ("GetNum") == "1") {
			for (int i = 0; i < UnLockedButton.Length; i++) {
			}
		}

	}

		
	void Update () 
	{

	}


	public void shureBack()
	{
		// aa must hold an integer string, or int.Parse throws.
		int num = int.Parse(aa);
		PlayerPrefs.SetInt ("LevelSelection" + aa, 3);
		PlayerPrefs.SetInt("SelectLevel",num -1);
		loading.SetActive(true);
		this.gameObject.SetActive(false);
	}

	public void Close()
	{
		VDpanel.SetActive (false);
	}

	public void VdPanelCtr()
	{
		Debug.Log ("123456");
		VDpanel.SetActive (true);
	}



	public void BtnController(string btnName)
	{
		loadedLevelName="GamePlay";

		switch(btnName)
		{
		case "1":
			PlayerPrefs.SetInt("SelectLevel",0);
			loading.SetActive(true);
			this.gameObject.SetActive(false);
					break;
		
		case "2":
		case "3":
		case "4":
		case "5":		
		case "6":
		case "7":
		case "8":
		case "9":
		case "10":
		case "11":			
		case "12":
			// SelectLevel is zero-based: button "5" stores 4. chosenLevel is kept for the video
			// callback, which reads it later.
			chosenLevel=int.Parse(btnName)-1;
			// The flag key is built from the zero-based index, so button "5" checks Level4.
			if(PlayerPrefs.GetInt("Level"+chosenLevel,1)==1) 
			{
				PlayerPrefs.SetInt("SelectLevel",chosenLevel);
				loading.SetActive(true);
				this.gameObject.SetActive(false);
			}
			else
			{               
				AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick, PlayVideoLevelSuccess);
				Debug.Log("走接口");
			}
			break;			
		case "Back":
			Menu.SetActive(true);
			this.gameObject.SetActive(false);
			break;

		}
	}


	public void Back()
	{	
		Application.LoadLevel("Menu");
	}
	
	public void PlayVideoLevelSuccess()
	{
		// Writes the same key the button checked, then re-runs Start's lock pass before loading
		// the level.
		PlayerPrefs.SetInt("Level"+chosenLevel.ToString(),1);
		for(int i=1;i<=LockedButton.Length;i++)
		{
			if(PlayerPrefs.GetInt("Level"+i.ToString(),1)==1)
			{
				LockedButton[i-1].SetActive(false);
			}
		}
		Debug.Log ("PlayVideoLevelSuccess:"+ chosenLevel);
		PlayerPrefs.SetInt("SelectLevel",chosenLevel);
		loading.SetActive(true);
		this.gameObject.SetActive(false);
		
		
	}

	
}
