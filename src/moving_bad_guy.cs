using UnityEngine;

public class moving_bad_guy : MonoBehaviour {

	public Transform[] points;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
			// Only the last point's position is kept each frame.
			for (int i=0; i<points.Length; i++) {
					gameObject.transform.position = points[i].transform.position;
			}
	}
}
