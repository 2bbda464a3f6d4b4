using UnityEngine;

/// <summary>
/// Hides and then shows its own object about half a second later to make a blink.
/// </summary>
public class blinging : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{

	}
	void BlingingA()
	{
		gameObject.SetActive (false);
		Invoke ("BlingingB", 0.5f);
	}
	void BlingingB()
	{
		gameObject.SetActive (true);
	}
	// Update is called once per frame
	void Update ()
	{
		Invoke ("BlingingA", 0.5f);
	}
}
