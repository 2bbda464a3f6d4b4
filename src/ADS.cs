/*
 * Keeps one persistent object across scene loads and stores a string under the PlayerPrefs key
 * "GetNum", which the first instance resets to "1".
 */
using UnityEngine;
public class ADS : MonoBehaviour {
    public static ADS instance;
    //地图索引数字
    void Awake() {
        // A duplicate created by reloading a scene destroys itself, so the stored value is reset
        // only once per run.
        if (instance == null) {
            print("ini");
            instance = this;
            GameObject.DontDestroyOnLoad(gameObject);
            PlayerPrefs.SetString("GetNum", "1"); //地图索引数字
        } else {
            GameObject.Destroy(gameObject);
        }
    }
    public void GetNum(string index) {
        PlayerPrefs.SetString("GetNum", index);
    }
}
