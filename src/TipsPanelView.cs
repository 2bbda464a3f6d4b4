using UnityEngine;

public class TipsPanelView : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Hides the whole tip panel.
	/// </summary>
	public void OnClick(){
		this.gameObject.SetActive (false);
	}
}
