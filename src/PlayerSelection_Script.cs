/*
 * Runs the character picker for three models. Next and Previous step two indexes: BIKEIndex picks
 * the visible entry of BIKEMeshObjs, and Z picks the button and price labels. Update redraws the
 * coin total and re-applies the single visible mesh each frame. Play acts on its own label text,
 * either opening level selection or requesting a video ad whose callback advances unlock progress
 * in PlayerPrefs under isBuyWolf1 (0 or 1) and isBuyWolf2 (0 to 2).
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSelection_Script : MonoBehaviour {

	/// <summary>
	/// Static, so the selection survives this object being disabled and re-enabled; the code
	/// indexes BIKEMeshObjs 0 to 2 directly, so that array needs at least three entries.
	/// </summary>
	public static int BIKEIndex = 0;
	public static PlayerSelection_Script instance;
	public GameObject buyButton;
	public GameObject playButton;
	public GameObject dogSelection;
	public GameObject buyPopUpSuccess;
	public GameObject buyPopUpFailed;
	public GameObject levelSelection;

	public GameObject MyCamera;

	public string animation_name;
	public GameObject[] BIKEMeshObjs;
	public Text BIKEPriceDisplayText;
	public Text headingText;
	public Text totalScore;
	public Text speed;
	public GameObject loading;
	public GameObject mainmenu;
	public GameObject camera1;
	public GameObject VideoADLevel;

	public GameObject NotEnough;

	//狼选购
	public string[] BtnTxt;
	public string[] PriceTxt;
	/// <summary>
	/// Z wraps within 0..2 while BIKEIndex wraps at BIKEMeshObjs.Length, so they stay in step only
	/// with exactly three meshes and equal starting values.
	/// </summary>
	public static int Z = 0;

	public Text Price;
	public Text PlayBtn;

	void Awake()
	{
		instance=this;

		if (PlayerPrefs.GetInt("isBuyWolf2",0)==0){
			PlayerPrefs.SetInt("isBuyWolf2",0);
		}
		if (PlayerPrefs.GetInt("isBuyWolf1") == 1) 
		{
			PriceTxt[1]="可选择";
			 BtnTxt[1]="开始";
		}
		// isBuyWolf2 counts watched videos: 0 and 1 show how many are still needed, and 2 switches
		// both labels to the start state.
		if(PlayerPrefs.GetInt("isBuyWolf2") ==0)
		{
			PriceTxt[2]="观看2次视频领取";
			BtnTxt[2]="观 看 ";
		}
		if(PlayerPrefs.GetInt("isBuyWolf2") ==1)
		{
			PriceTxt[2]="观看1次视频领取";
			BtnTxt[2]="观 看 ";
		}
		if(PlayerPrefs.GetInt("isBuyWolf2") ==2)
		{
			PriceTxt[2]="可选择";
			BtnTxt[2]="开始";
		}
	}
	
	void Start () {
	
		// timeScale is global across scenes, so this restores normal speed on entering the picker.
		Time.timeScale=1;

	}

	void OnEnable()
	{
		MyCamera.SetActive(true);
		dogSelection = this.gameObject;

			if(BIKEIndex == 0)
			{				
	
			}
			else
			{
				playButton.SetActive(true);
				if(BIKEIndex == 0)
				{
					BIKEMeshObjs[0].SetActive(true);
					BIKEMeshObjs[1].SetActive(false);
					BIKEMeshObjs[2].SetActive(false);
				}
				
				if(BIKEIndex == 1)
				{
					BIKEMeshObjs[0].SetActive(false);
					BIKEMeshObjs[1].SetActive(true);
					BIKEMeshObjs[2].SetActive(false);
				}
				if(BIKEIndex == 2)
				{
					BIKEMeshObjs[0].SetActive(false);
					BIKEMeshObjs[1].SetActive(false);
					BIKEMeshObjs[2].SetActive(true);
				}
				
				
				
				
			}

	}
	
	// Update is called once per frame
	void Update () 
	{
		totalScore.text = "拥有金币: " +System.Convert.ToString(PlayerPrefs.GetInt("TotalCoins")) + " 金币";
		
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			LevelSelection_Script.loadedLevelName="Menu";
			loading.SetActive(true);
		}
		
		// showNextBIKE and showPreviousBIKE only turn the new mesh on; this pass turns the others
		// off on the next frame.
		if(dogSelection.activeSelf)
		{
			
			if(BIKEIndex == 0)
			{
				BIKEMeshObjs[0].SetActive(true);
				BIKEMeshObjs[1].SetActive(false);
				BIKEMeshObjs[2].SetActive(false);
			}
			
			if(BIKEIndex == 1)
			{
				BIKEMeshObjs[0].SetActive(false);
				BIKEMeshObjs[1].SetActive(true);
				BIKEMeshObjs[2].SetActive(false);
			}
			if(BIKEIndex == 2)
			{
				BIKEMeshObjs[0].SetActive(false);
				BIKEMeshObjs[1].SetActive(false);
				BIKEMeshObjs[2].SetActive(true);
			}
		}
		else
		{
			BIKEMeshObjs[0].SetActive(false);
			BIKEMeshObjs[1].SetActive(false);
			BIKEMeshObjs[2].SetActive(false);
		}
	}
	
	public void BtnController(string btnName)
	{
		
		switch(btnName)
		{	
		//狼选购
		    case "Next":
			Z +=1;
			if(Z>2)
			 Z=0;
			PlayBtn.text = BtnTxt [Z];
		if (Z == 0)
			 {
			 Price.text = "默认";
			 // Only the default entry re-enables the button; other entries leave interactable as
			 // it was.
			 PlayBtn.GetComponentInParent<Button>().interactable = true; 
			}
		    if (Z == 1)
		    {
		     Price.text = PriceTxt[1];
		    }
		    if(Z == 2)
		    {
		     Price.text = PriceTxt[2];
		    }
			showNextBIKE();
			break;
			
			case "Previous":
			Z -=1;
			if(Z<0)
			 Z=2;
			PlayBtn.text = BtnTxt [Z];
			if (Z == 0)
			{
			 Price.text = "默认";
			 PlayBtn.GetComponentInParent<Button>().interactable = true;
			}
		    if (Z == 1)
		    {
		     Price.text = PriceTxt[1];
		    }
		    if(Z == 2)
		    {
		     Price.text = PriceTxt[2];
		    }
			showPreviousBIKE();
			break;
			
			case "Play":
			// Dispatch depends on the exact label: the start text opens level selection, "观 看 "
			// with a trailing space requests the isBuyWolf2 video, and "观 看" without it requests
			// the isBuyWolf1 video.
			if(PlayBtn.text == "开始" )
			{
				levelSelection.SetActive(true);
				this.gameObject.SetActive(false);
			}
			if(PlayBtn.text == "观 看 ")
			{
				

				AndroidTool.single.CallAdEvent( AndroidToolEnum.VideoClick, WolfVideoAD2CallBack);
				print("买狼2视频广告");
			}
			if(PlayBtn.text == "观 看")
			{
				print("买狼1视频广告");
				AndroidTool.single.CallAdEvent( AndroidToolEnum.VideoClick, WolfVideoAD1CallBack);
			}

			break;
			
			
			case "Buy":
			purchaseBIKEs();
			break;
			
			case "buyBack":
			buyPopUpFailed.SetActive(false);
			dogSelection.SetActive(true);
			break;
			
			case "Back":
			this.gameObject.SetActive(false);
			mainmenu.SetActive(true);
			camera1.SetActive(true);
			MyCamera.SetActive(false);
			// loadedLevelName must be set before loading is enabled, since Loading reads it in
			// OnEnable.
			LevelSelection_Script.loadedLevelName="Menu";
			loading.SetActive(true);
			break;
			
		
		}
	}		

	
	public void WolfVideoAD1CallBack()
	{
		// Persists the unlock and updates both labels at once, so the next Play press takes the
		// start branch.
		PlayerPrefs.SetInt("isBuyWolf1",1);
		PriceTxt[1]="可选择";
		BtnTxt[1]="开始";
		Price.text = PriceTxt[1];
	    PlayBtn.text = BtnTxt[1];
	  
	}

    public void WolfVideoAD2CallBack()
	{
		// Each call advances one step: 0 to 1 only changes the price text, 1 to 2 also changes the
		// button text, and at 2 only Price.text is re-applied.
		if(PlayerPrefs.GetInt("isBuyWolf2",0)==0)
		{
			PlayerPrefs.SetInt("isBuyWolf2",1);
		
			PriceTxt[2]="观看1次视频领取";
		}
		else if(PlayerPrefs.GetInt("isBuyWolf2",0)==1)
		{
		     PlayerPrefs.SetInt("isBuyWolf2",2);
			 PriceTxt[2]="可选择";
			 BtnTxt[2]="开始";
			 PlayBtn.text = BtnTxt[2];
	  
		}
		Price.text = PriceTxt[2];

	  
	}
	

	void HideNotEnough()
	{
		NotEnough.SetActive(false);
	}
	
	
	

	
	/// <summary>
	/// Example with three meshes: index 2 steps to 3, which wraps to 0.
	/// </summary>
	void showNextBIKE()
	{
		BIKEIndex++;
		if(BIKEIndex>BIKEMeshObjs.Length-1)
		{
			BIKEIndex=0;
		}
		for(int i=0;i<=BIKEMeshObjs.Length-1;i++)
		{
		}
		BIKEMeshObjs[BIKEIndex].SetActive(true);
		showBIKEINFO();
		
	}
	
	void showPreviousBIKE()
	{
		BIKEIndex--;
		if(BIKEIndex<0)
		{
			BIKEIndex=BIKEMeshObjs.Length-1;
		}
		for(int i=0;i<=BIKEMeshObjs.Length-1;i++)
		{
		}
		BIKEMeshObjs[BIKEIndex].SetActive(true);
		showBIKEINFO();
		
	}
	
	void showBIKEINFO()
	{
		// Only case 0 writes BIKEPriceDisplayText, so the other models keep whatever price text
		// was already there.
		switch(BIKEIndex)
		{
			case 0:
			animation_name="dog1";
			headingText.text = "狼崽";
			speed.text = "慢";
			BIKEPriceDisplayText.text = "价格  :       免费 ";
			playButton.SetActive(true);
			break;
			
			
			case 1:
			animation_name="dog2";
			headingText.text = "黄狼";
			speed.text = "一般";
			playButton.SetActive(true);
			
			break;
			
			case 2:
			animation_name="dog3";
			headingText.text = "狼王";
			speed.text = "快";
			playButton.SetActive(true);
			break;
			
		}

	}
	
	void purchaseBIKEs()
	{
	
		Debug.Log("purchaseDog Index:" + BIKEIndex);
		// Each paid model has a fixed price (1: 3000, 2: 5000, 3: 10000 coins); with enough coins
		// the cost is stored in buyPopUP.BIKECost and the success popup opens, with no coins
		// deducted here. Index 0 does nothing, and either result hides this screen.
		switch(BIKEIndex)
		{
			
		case 1:
			if(PlayerPrefs.GetInt("TotalCoins") >= 3000)
			{
				
				buyPopUP.BIKECost = 3000;
				buyPopUpSuccess.SetActive(true);
				dogSelection.SetActive(false);
				
			}
			else
			{
				buyPopUpFailed.SetActive(true);
				dogSelection.SetActive(false);
			}
			
			break;
			
			case 2:
			if(PlayerPrefs.GetInt("TotalCoins") >= 5000)
			{
				
				buyPopUP.BIKECost = 5000;
				buyPopUpSuccess.SetActive(true);
				dogSelection.SetActive(false);
				
			}
			else
			{
				buyPopUpFailed.SetActive(true);
				dogSelection.SetActive(false);
			}
			
			break;
			
			
			case 3:
			
			if(PlayerPrefs.GetInt("TotalCoins") >= 10000)
			{
				
				buyPopUP.BIKECost = 10000;
				buyPopUpSuccess.SetActive(true);
				dogSelection.SetActive(false);
			}
			else
			{
				buyPopUpFailed.SetActive(true);
				dogSelection.SetActive(false);
			}
			
			break;
		}
		
	}
	
	/// <summary>
	/// Hides the three meshes when the picker closes, but leaves MyCamera active.
	/// </summary>
	void OnDisable()
	{
		MyCamera.SetActive(true);
		BIKEMeshObjs[0].SetActive(false);
		BIKEMeshObjs[1].SetActive(false);
		BIKEMeshObjs[2].SetActive(false);
		
	}
	
	public void WolfVideoAD_CallBack()
	{
	}
	
}
