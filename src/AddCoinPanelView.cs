/*
 * Hides the coin panel from either button; the video button also requests an interstitial ad.
 */
using UnityEngine;


public class AddCoinPanelView : MonoBehaviour
{
    public void VideoBtnClick()
    {
        gameObject.SetActive(false);
        AndroidTool.single.Ad2Func();//插屏
    }

    public void CloseBtnClick()
    {
        gameObject.SetActive(false);
    }
}
