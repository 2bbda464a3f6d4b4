/*
 * Sets the Animator's "sit on stair" bool when the object starts.
 */
using UnityEngine;

public class AnimatorControllers : MonoBehaviour
{
	public Animator anim;
	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator> ();
		anim.SetBool ("sit on stair", true);
	}
	
}
