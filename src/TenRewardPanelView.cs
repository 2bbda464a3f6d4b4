/*
 * Hides this panel on the video button click, then calls Ad2Func.
 */
using UnityEngine;

public class TenRewardPanelView : MonoBehaviour {

	public void VideoBtnClick(){
		this.gameObject.SetActive (false);
		AndroidTool.single.Ad2Func ();
	
	}
}
