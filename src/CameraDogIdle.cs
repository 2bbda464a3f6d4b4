/*
 * Picks the active camera from joystick input. With the joystick released, DogCamera is hidden and
 * its pose is copied onto this object and dogMoveCamera, which is shown only while
 * AttackRabbit.camActive is true. With it pressed, DogCamera returns and dogMoveCamera is hidden.
 */
using UnityEngine;

public class CameraDogIdle : MonoBehaviour
{

    public GameObject dogMoveCamera;


    GameObject mainCamera;

    void Start()
    {
        // Find sees only active objects, so DogCamera must be active at Start. The cached
        // reference keeps working after it is deactivated.
        mainCamera = GameObject.Find("DogCamera");
    }
    void Update()
    {
        if (JoystickEvent.joyStickPressed == false)
        {
            transform.position = mainCamera.transform.position;
            transform.rotation = mainCamera.transform.rotation;
            dogMoveCamera.transform.position = transform.position;
            dogMoveCamera.transform.rotation = transform.rotation;
            mainCamera.SetActive(false);
            if (AttackRabbit.camActive)
            {
                dogMoveCamera.SetActive(true);

            }
        }
        else
        {
            mainCamera.SetActive(true);
            dogMoveCamera.SetActive(false);
        }
        if (GuiController.missionComplete)
        {
            // Detaching keeps DogCamera from following its parent once the mission is complete.
            mainCamera.transform.parent = null;
        }
    }
}
