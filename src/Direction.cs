/*
 * Draws a steering wheel in the bottom-left corner with immediate-mode GUI and turns touch drags
 * into a clamped wheel angle. Update keeps the angle current, and OnGUI draws the wheel at that
 * angle. GetAngle returns the angle scaled to the range -1 to 1. The angle is static, so all
 * instances share it. When no finger holds the wheel, the angle returns to zero at a fixed rate.
 */
using UnityEngine;

public class Direction : MonoBehaviour
{
    public Texture2D wheelTexture;
    public static float wheelAngle;
    public float maximumAngle = 500f; //车转动最大角度
    public float wheelSize = 256f;
    public Vector2 deltaPivot = Vector2.zero;
    public float wheelFreeSpeed = 200f; //未操作
    public float RectX = 25f;
    public float RectY = 25f;

    private bool wheelBeingHeld;
    private Rect wheelPosition;
    private Vector2 wheelCenter;
    private float wheelTempAngle;
    private Vector2 touchPosition;
    /// <summary>
    /// Stores the fingerId of the touch holding the wheel, so other touches are ignored while it is
    /// held.
    /// </summary>
    private int touchId = -1;

    void Start()
    {
        wheelBeingHeld = false;
        // The rect uses GUI coordinates, with y measured down. With a screen height of 1080 and
        // the defaults, it is (25, 799, 256, 256).
        wheelPosition = new Rect(RectX, Screen.height - wheelSize - RectY, wheelSize, wheelSize);

        // The center is converted back to touch coordinates, with y measured up. The same example
        // gives (153, 153).
        wheelCenter = new Vector2(wheelPosition.x + wheelPosition.width * 0.5f, Screen.height - wheelPosition.y - wheelPosition.height * 0.5f);

        wheelAngle = 0f;
    }

    public float GetAngle()
    {
        // Because of the clamp below, this stays between -1 and 1, for example 250 / 500 = 0.5.
        return wheelAngle / maximumAngle;
    }
    void Update()
    {
        print(wheelAngle);
        if (wheelBeingHeld)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.fingerId == touchId)
                {
                    touchPosition = touch.position;
                    if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    {
                        wheelBeingHeld = false;
                    }
                }
            }
            // Vector2.Angle has no sign and ranges from 0 to 180, so the side of the center
            // decides the direction of turning below.
            float tempAngle = Vector2.Angle(Vector2.up, touchPosition - wheelCenter);
            //抖动触发
            if (Vector2.Distance(touchPosition, wheelCenter) > 20)
            {
                if (touchPosition.x > wheelCenter.x)
                {
                    // On the right half, a growing angle from up means clockwise motion, which
                    // lowers wheelAngle.
                    wheelAngle -= (tempAngle - wheelTempAngle);
                }
                else
                {
                    wheelAngle += (tempAngle - wheelTempAngle);
                }
            }

            // With the default 500, the wheel can turn a little under one and a half turns each
            // way.
            if (wheelAngle > maximumAngle)
            {
                wheelAngle = maximumAngle;
            }
            else if (wheelAngle < -maximumAngle)
            {
                wheelAngle = -maximumAngle;
            }
            wheelTempAngle = tempAngle;
        }
        else
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    // Flips touch y into GUI space before testing the rect, so only a touch that
                    // begins on the wheel grabs it.
                    if (wheelPosition.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
                    {
                        wheelBeingHeld = true;
                        wheelTempAngle = Vector2.Angle(Vector2.up, touch.position - wheelCenter);
                        touchId = touch.fingerId;
                    }
                }
            }
            if (!Mathf.Approximately(0f, wheelAngle))
            {
                // The wheel returns at wheelFreeSpeed degrees per second, for example 200 * 0.02 =
                // 4 per frame. A remainder smaller than one step snaps to zero, so the angle never
                // passes zero.
                float deltaAngle = wheelFreeSpeed * Time.deltaTime;
                if (Mathf.Abs(deltaAngle) > Mathf.Abs(wheelAngle))
                {
                    wheelAngle = 0f;
                }
                else if (wheelAngle > 0f)
                {
                    wheelAngle -= deltaAngle;
                }
                else
                {
                    wheelAngle += deltaAngle;
                }
            }
        }
    }

    void OnGUI()
    {
        Matrix4x4 matrix = GUI.matrix;
        // The negative sign rotates the drawing clockwise for a negative wheelAngle, which matches
        // the right-side drag above.
        GUIUtility.RotateAroundPivot(-wheelAngle, wheelPosition.center + deltaPivot);
        GUI.DrawTexture(wheelPosition, wheelTexture);
        // Restoring the saved matrix keeps the rotation from affecting other GUI drawn later.
        GUI.matrix = matrix;

    }
}
