/*
 * Pushes a Rigidbody up at an offset point when that point is less than floatHeight above
 * waterLevel, with extra force the deeper it goes.
 */
using UnityEngine;

public class Floater : MonoBehaviour
{
	public float waterLevel;

	public float floatHeight;

	public Vector3 buoyancyCentreOffset;

	public float bounceDamp;
	
	void FixedUpdate()
	{	
		Vector3 actionPoint = transform.position + transform.TransformDirection(buoyancyCentreOffset);

		// With waterLevel 0 and floatHeight 2, a point at y = 1 gives 0.5 and a point at y = -1
		// gives 1.5. At y = 2 or higher the factor is 0 or less, and no force is applied.
		float forceFactor = 1f - ((actionPoint.y - waterLevel) / floatHeight);

		if (forceFactor > 0f)
		{
			// Subtracting velocity.y * bounceDamp weakens the lift while rising and strengthens it
			// while sinking, which damps the bobbing.
			Vector3 uplift = -Physics.gravity * (forceFactor - GetComponent<Rigidbody>().velocity.y * bounceDamp);

			GetComponent<Rigidbody>().AddForceAtPosition(uplift, actionPoint);
		}
	}
}
