/*
 * Deactivates this object a set number of seconds after each time it is enabled.
 */
using UnityEngine;

public class AlertDisable : MonoBehaviour {

    public float timeToActiveFalse = 4;

    void OnEnable()
    {
        Invoke("disableAlert", timeToActiveFalse);
    }

    void disableAlert()
    {
        gameObject.SetActive(false);
    }
}
