/*
 * Runs a yes/no gun purchase prompt: each left-button release raycasts from uiCamera through the
 * cursor, and the name of the collider hit decides whether to buy or cancel.
 */
using UnityEngine;

public class BuyGun : MonoBehaviour
{
	
	public TextMesh costText;
	public GameObject GunSelectionMenu;
	public Camera uiCamera;
	public static int GunCost;
	
	
	void OnEnable()
	{
		// GunCost is static, so the caller must set it before enabling this prompt, or the label
		// shows a stale value.
		costText.text =" "+GunCost;
	}
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		if ( Input.GetKeyUp(KeyCode.Mouse0) )
		{
			MouseUp( Input.mousePosition) ;
		}
	}
	
	void MouseUp( Vector3 pos )
	{
		Ray ray = uiCamera.ScreenPointToRay( pos ); 
		RaycastHit h;   
		
		if (Physics.Raycast(ray, out h, 500))  
		{
			Debug.Log(this.gameObject.name + "    " + h.collider.name);
			
			switch( h.collider.name )
			{
				
			case "YES":
				PlayerPrefs.SetInt("isGun"+GunSelection.GunIndex+"Purchased",1);
				Debug.Log(GunSelection.GunIndex);
				TotalCoins.staticInstance.deductCoins(GunCost);
				GunSelectionMenu.SetActive(true);
				this.gameObject.SetActive(false);
				break;
				
			case "NO":
				GunSelectionMenu.SetActive(true);
				this.gameObject.SetActive(false);
				break;			
			}
		}
	}
	
	
}
