/*
 * Calls AndroidTool.single.IniVersion on start, then after 0.3 s setv passes kefuobj, moregameobj
 * and yinsiobj to UpdateVersion. Change loads the Selection scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour
{
    public GameObject kefuobj;
    public GameObject moregameobj;
    public GameObject yinsiobj;
    
	// Use this for initialization
	void Start ()
    {
        AndroidTool.single.IniVersion();
        Invoke("setv", 0.3f);
	}

    public void setv()
    {
        AndroidTool.single.UpdateVersion(kefuobj, moregameobj, yinsiobj);
    }

    void Change()
    {
        SceneManager.LoadScene("Selection");
    }


}
