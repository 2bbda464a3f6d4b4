using UnityEngine;

/// <summary>
/// Sits on each movement joystick. Its pointer events call OnPointerDown and OnPointerUp, as an
/// EventTrigger would; CameraDogIdle and TimerForJoystick read the static flag.
/// </summary>
public class JoystickEvent : MonoBehaviour {

	public static bool joyStickPressed;

	public void OnPointerDown()
	{
		joyStickPressed = true;
	}

	public void OnPointerUp()
	{
		joyStickPressed = false;
	}

	// A hidden joystick can not stay held.
	void OnDisable()
	{
		joyStickPressed = false;
	}
}
