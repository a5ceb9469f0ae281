/*
 * Moves the garage camera around the motor model. When rootController's menu type changes, both
 * tweens move it to an anchor: FullPos for MAIN, ShowPos for GARAGE and HalfPos for other types,
 * while MOTOR_VIEW keeps the current pose. In MOTOR_VIEW, dragging sets the orbit speeds vx and
 * vy, which decay by Damping after release. The camera orbits the motor within an elevation range
 * and eases its rotation to keep looking at it.
 */
using UnityEngine;

public class MotorCameraController : MonoBehaviour {
    public MenuRootController rootController;
    public GameObject motor;
    public GameObject FullPos;
    public GameObject HalfPos;
    public GameObject ShowPos;

    //cameraMoving
    public float SpeedX = 10.0f;
    public float SpeedLimitX = 300.0f;
    public float SpeedY = 10.0f;
    public float SpeedLimitY = 150.0f;
    public float Damping = 0.95f;
    public float limitAngleMin = 5.0f;
    public float limitAngleMax = 60.0f;
    /// <summary>
    /// Orbit speeds in degrees per second, because RotateAround takes degrees and they are
    /// multiplied by deltaTime.
    /// </summary>
    private float vx = 0.0f;
    private float vy = 0.0f;
    
    /// <summary>
    /// Vector3.zero means no drag is in progress.
    /// </summary>
    Vector3 touchPos = Vector3.zero;
    
    public TweenPosition tweenPosition;
    public TweenRotation tweenRotation;

    MenuType currentType;
    // Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        if (rootController.currentType() != currentType)
        {
            currentType = rootController.currentType();
            switch (currentType)
            {
                case MenuType.MAIN:
                    ShowByPos(FullPos);
                    break;
                case MenuType.GARAGE:
                    ShowByPos(ShowPos);
                    break;
                case MenuType.MOTOR_VIEW:
                    
                    break;
                default:
                    ShowByPos(HalfPos);
                    break;
            }
        }
        // Only MOTOR_VIEW accepts drag input; other menus only get the anchor tween.
        if (currentType != MenuType.MOTOR_VIEW) return;
        if (Input.GetMouseButton(0))
        {
            // The first frame of a press only records the position, so no speed comes from a stale
            // point.
            if (touchPos == Vector3.zero)
            {
                touchPos = Input.mousePosition;
            }
            else
            {
                Vector3 movePos = Input.mousePosition;
                // Example: a 3 px move right with SpeedX 10 gives vx = 30 deg/s, and a 40 px move
                // gives 400, which is clamped to 300. The vertical delta is negated.
                vx = (movePos.x - touchPos.x) * SpeedX;
                vy = (movePos.y - touchPos.y) * -SpeedY;
                touchPos = movePos;
                if (Mathf.Abs(vx) > SpeedLimitX)
                {
                    vx = Mathf.Sign(vx) * SpeedLimitX;
                }
                if (Mathf.Abs(vy) > SpeedLimitY)
                {
                    vy = Mathf.Sign(vy) * SpeedLimitY;
                }
            }
        }
        else
        {
            touchPos = Vector3.zero;
            // With Damping 0.95 per frame, speed after 20 frames is about 0.36 of its start. The
            // decay is per frame, not per second.
            vx *= Damping;
            vy *= Damping;
        }
        Vector3 to = transform.position - motor.transform.position;
        to.Normalize();
        // to.y is the sine of the camera's elevation above the motor, and it is compared with sin
        // 5° ≈ 0.087 and sin 60° ≈ 0.866. Negative vy is dropped below the minimum and positive vy
        // above the maximum.
        if (vy < 0 && to.y < Mathf.Sin(limitAngleMin * Mathf.PI / 180.0f))
        {
            vy = 0.0f;
        }
        else if (vy > 0 && to.y > Mathf.Sin(limitAngleMax * Mathf.PI / 180.0f))
        {
            vy = 0.0f;
        }
        // Horizontal orbit turns around the motor's up axis and vertical orbit around the camera's
        // own right axis.
        transform.RotateAround(motor.transform.position, motor.transform.up, vx * Time.deltaTime);
        transform.RotateAround(motor.transform.position, transform.right, vy * Time.deltaTime);


        Quaternion forward = Quaternion.LookRotation(motor.transform.position - transform.position);

        // Slerping with a factor of 5 * deltaTime eases the view toward the motor instead of
        // snapping to it.
        transform.rotation = Quaternion.Slerp(transform.rotation, forward, 5 * Time.deltaTime);

	}

    void ShowByPos(GameObject pos)
    {
        // Both tweens restart from the current pose, so a move interrupted halfway continues
        // smoothly. Rotation uses local Euler angles.
        tweenPosition.from = transform.position;
        tweenPosition.to = pos.transform.position;
        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();
        tweenRotation.from = transform.localEulerAngles;
        tweenRotation.to = pos.transform.localEulerAngles;
        tweenRotation.ResetToBeginning();
        tweenRotation.PlayForward();
    }
}
