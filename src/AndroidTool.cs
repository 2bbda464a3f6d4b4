/*
 * Connects the game to Android through one lazily created, persistent component. Its methods call
 * named Java methods on the current activity for video ads, interstitials and menu actions. Video
 * ads pass an AndroidToolEnum number as a string. AdSuccessCallBack gets that number back as a
 * string and runs the callback stored for it by CallAdEvent. The version string saved in
 * PlayerPrefs decides which menu buttons UpdateVersion shows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public enum AndroidToolEnum
{
    None,
    CoinAd,
    GetCoin,
    CutSkin,
    FreeNoAD,
    Fuhuo,
    ResetLevel,
    LevelFinishAD,
    Juqing,
    Timer
    ,Award,
    Itemone,
    VideoClick
}


/// <summary>
/// One instance per run; the actions table links each ad type to its pending callback.
/// </summary>
public class AndroidTool : MonoBehaviour
{
    public delegate void AdCallBack();
    private AndroidJavaClass jc;
    private AndroidJavaObject jo;
    private static string objName = "AndroidObj";
    private static string videoAdMethod = "GameVideo1";
    private static string interstitialMethod = "ChaPing";
    private static string buttonInterstitialMethod = "BtnChaPing";
    private static string customerServiceMethod = "KeFu";
    private static string moreGameMethod = "MoreGame";
    private static string exitMethod = "U3DToAndroidExit";
    private static string privacyMethod = "YinSiXieYi";
    private static string deleteAllAdMethod = "DeleteAllAD";
    private static AndroidTool _single;

    private static string versionMethod = "Version";

    private string evaluating = "EVALUATING";
  
    public static AndroidTool single
    {
        get
        {
            // _single is set only here, so the first access builds an "AndroidObj" object that
            // survives scene loads.
            if (_single == null)
            {
                GameObject go = new GameObject(objName);
                _single = go.AddComponent<AndroidTool>();
                DontDestroyOnLoad(go);
            }
            return _single;
        }
    }
    Dictionary<int, Delegate> actions;
    // Use this for initialization
    void Awake()
    {
        // Every enum value is added as a key with a null entry, so indexing never misses for a
        // defined type.
        actions = new Dictionary<int, Delegate>();
        foreach (int value in Enum.GetValues(typeof(AndroidToolEnum)))
        {
            actions.Add(value, null);
        }
        // Reads the static currentActivity from the UnityPlayer Java class; every jo.Call below
        // goes to that activity.
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public void CallAdEvent(AndroidToolEnum type, AdCallBack callBack)
    {
        // Assigning replaces any earlier callback for this type rather than adding to it.
        actions[(int)type] = callBack;
        Ad1Func(type);
    }

    void Ad1Func(AndroidToolEnum type = AndroidToolEnum.None)
    {
        Debug.Log(string.Format("视频广告{0}", type));
        // The Java side gets the type number as text, for example Timer sends "9".
        jo.Call(videoAdMethod, ((int)type).ToString());
    }

    public void Ad2Func()
    {
        Debug.Log("插屏广告");
        jo.Call(interstitialMethod);
    }

    public void Ad3Func()
    {
        Debug.Log("按钮插屏广告");
        jo.Call(buttonInterstitialMethod);
    }

    public void KeFu()
    {
        Debug.Log("联系客服");
        jo.Call(customerServiceMethod);
    }

    public void MoreGame()
    {
        Debug.Log("更多精彩");
        jo.Call(moreGameMethod);
    }

    public void ExitCallBack()
    {
        Debug.Log("退出广告");
        jo.Call(exitMethod);
    }

    public void TimerAD()
    {
        Debug.Log("计时广告");
        jo.Call(privacyMethod);
    }

    public void DeleteAllAD()
    {
        Debug.Log("删除广告");
        jo.Call(deleteAllAdMethod);
    }

    /// <summary>
    /// Parses the text as an enum number and calls the callback stored for it. A null entry throws
    /// with the type named. A number outside the enum throws KeyNotFoundException, and text that is
    /// not a number throws FormatException.
    /// </summary>
    void AdSuccessCallBack(string iStr="0")
    {
        int i = int.Parse(iStr);

        if (actions[i] == null) throw new Exception(string.Format("此委托没有数据{0}", (AndroidToolEnum)i));
        ((AdCallBack)actions[i])();
    }

    public void RemoveEvent(AndroidToolEnum type, AdCallBack callBack)
    {
        // Delegate subtraction; removing the stored callback leaves null, so a later success for
        // this type throws.
        actions[(int)type] = (AdCallBack)actions[(int)type] - callBack;
    }

    /// <summary>
    /// 版本配置
    /// </summary>
    public void IniVersion()
    {
        Debug.Log("选择版本");
        jo.Call(versionMethod);
    }
    public void SetVersion(string version)
    {
        PlayerPrefs.SetString("VersionNum", version);
    }
    /// <summary>
    /// 获取版本
    /// </summary>
    /// <returns></returns>
    public string GetVersion()
    {
        // Returns an empty string if no version was ever saved, which matches no case in
        // UpdateVersion.
        return PlayerPrefs.GetString("VersionNum", "");
    }
    /// <summary>
    /// 根据各个包去打开和隐藏部分按钮
    /// </summary>
    /// <param name="kefu"></param>
    /// <param name="moregame"></param>
    /// <param name="yinsi"></param>
    public void UpdateVersion(GameObject kefu, GameObject moregame, GameObject yinsi)
    {
        Debug.Log("zzz更新版本配置");
        // Buttons are only switched on here, never off. "Other" and any unknown string leave all
        // three as they are.
        switch (GetVersion())
        {
            case "Vivo":
                kefu.SetActive(true);
                yinsi.SetActive(true);
                break;
            case "Oppo":
                moregame.SetActive(true);
                kefu.SetActive(true);
                yinsi.SetActive(true);
                break;
            case "Other":
                break;
        }
    }
}
