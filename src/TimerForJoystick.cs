/*
 * Keeps a shared timer that counts down by frame time while the joystick is held. It resets to 10
 * on release and freezes once the game is over or the mission is complete.
 */
using UnityEngine;

public class TimerForJoystick : MonoBehaviour
{
    public static float timer;
    void Start()
    {
        timer = 2;
    }

    void Update()
    {
        if(!GuiController.gameOver && !GuiController.missionComplete)
        {
            if (JoystickEvent.joyStickPressed)
            {
                timer = timer - Time.deltaTime;
            }
            else
            { 
                timer = 10;
            } 
        }
        

         
    }  
}
