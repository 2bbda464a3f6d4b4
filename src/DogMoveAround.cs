/*
 * Each frame turns part of the way toward the current target and steps along the dog's own facing,
 * so it follows a curve rather than a straight line. Within 1 unit of the target it switches to
 * the other one, so it keeps going back and forth with no stopping point.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Patrols between target1 and target2; currentTarget, 1 or 2, says which one it heads for.
/// </summary>
public class DogMoveAround : MonoBehaviour
{

    /// <summary>
    /// A float, but it is only ever given 1 or 2, so the exact comparisons in Update hold.
    /// </summary>
    float currentTarget;
    public Transform target1;
    public Transform target2;
    float rotationSpeed = 10.0f;
    float moveSpeed = 2.0f;
    GameObject playerTarget;
    RaycastHit hit;

    // Use this for initialization
    void Start()
    {
        currentTarget = 1;
        playerTarget = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if (currentTarget == 1)
        {
            float Distance = (target1.position - transform.position).magnitude;
            // At exactly 1 unit, both tests fail, so that frame neither moves nor switches.
            if (Distance > 1)
            {
                Vector3 direction = target1.position - transform.position;

                // Slerp closes a fraction of the remaining turn each frame. At 60 fps, 10 * 0.0167
                // ≈ 0.17, so about 17% of the angle goes per frame. Slerp clamps the fraction at
                // 1.
                this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);

                // The step follows the current facing, not direction, so the dog arcs in while it
                // is still turning.
                transform.position = transform.position + transform.forward * moveSpeed * Time.deltaTime;
            }
            if (Distance < 1)
            {
                currentTarget = 2;

            }
        }

        else if (currentTarget == 2)
        {
            float Distance = (target2.position - transform.position).magnitude;
            if (Distance > 1)
            {
                Vector3 direction = target2.position - transform.position;
                // Same steering as for target1, mirrored.
                this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
                transform.position = transform.position + transform.forward * moveSpeed * Time.deltaTime;
            }
            if (Distance < 1)
            {
                currentTarget = 1;

            }
        }
    }
}
