/*
 * Touch area over the motor model. Swipes page the carousel, and a click opens MOTOR_VIEW. While
 * the pointer is held, Update tracks its horizontal movement between frames, and on release
 * OnPress pages by the last direction seen.
 */
using UnityEngine;

public class MotorViewButton : MonoBehaviour {

public MenuRootController rootController;
public MotorShowController showController;

private bool isLeft = false;
private bool isRight = false;
private Vector2 first = Vector2.zero;
private Vector2 second = Vector2.zero;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (Input.GetMouseButtonDown(0))
        {
            first = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
        if (Input.GetMouseButton(0))
        {
            second = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            // Each frame is compared with the previous frame's position, so only the latest
            // movement counts. A drag that stays still on its last frame before release sets
            // neither flag.
            if (second.x < first.x)
            {
                isLeft = true;
                isRight = false;
            }
            else if (second.x > first.x)
            {
                isLeft = false;
                isRight = true;
            }
            else
            {
                isLeft = false;
                isRight = false;
            }
            first = second;
        }
	}

    private void OnPress(bool isPressed)
    {
        if (!isPressed)
        {
            // Moving left shows the next motor, and moving right shows the previous one.
            if (isLeft)
            {
                showController.ShowNext();
            }
            else if (isRight)
            {
                showController.ShowPre();
            }
        }
    }

	private void OnClick(){
        rootController.ShowMenu(MenuType.MOTOR_VIEW);
	}
}
