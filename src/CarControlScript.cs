using UnityEngine;

public class CarControlScript : MonoBehaviour {

	public float speed=20;
	public Vector3 com;
	public Rigidbody rb;
    Vector2 touchDeltaPosition;
    public float counter;

	// Use this for initialization
	void Start () 
	{
		rb = GetComponent<Rigidbody>();
		rb.centerOfMass =com;
	}
	
	// Update is called once per frame
	void Update () 
	{

        // Moves forward every frame at speed units per second, whatever the input.
        transform.localPosition+=transform.forward*speed*Time.deltaTime;

        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            // Get movement of the finger since last frame
            touchDeltaPosition = Input.GetTouch(0).deltaPosition;
            // Move object across XY plane
            transform.Translate(counter,-touchDeltaPosition.y * speed,0);
            // counter is the sideways step used on the next drag. It grows while a finger moves
            // and shrinks back to 0 otherwise.
            counter+=speed*Time.deltaTime;
        }
        else
        {
            
            counter=Mathf.Max(0,counter-speed*Time.deltaTime);
        }                    
        Debug.Log("Speed Value X :"+-touchDeltaPosition.x + " Speed Value Y :"+-touchDeltaPosition.y*speed);
    }

}
