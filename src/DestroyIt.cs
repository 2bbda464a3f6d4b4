using UnityEngine;

public class DestroyIt : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void HideObj()
    {
        // Hides rather than destroys, so the object can be re-enabled.
        this.gameObject.SetActive(false);
    }
}
