/*
 * Spins the object every frame by animationSpeed degrees around the axis chosen by axisnType, in
 * local space as Transform.Rotate does by default. The step is per frame, so the speed on screen
 * follows the frame rate.
 */
using UnityEngine;

public class RotationAnimation : MonoBehaviour {

	public float animationSpeed = 1;
    public AxisnType axisnType;

    private Vector3 rotationStep;

	void Update () {
        switch (axisnType)
        {
            case AxisnType.x:
                rotationStep = new Vector3(animationSpeed, 0, 0);
                break;
            case AxisnType.y:
                rotationStep = new Vector3(0, animationSpeed, 0);
                break;
            case AxisnType.z:
                rotationStep = new Vector3(0,0,animationSpeed);
                break;
            // An unlisted axis keeps the previous step, which starts at zero, so the object stays
            // still until a listed axis is set.
            default:
                break;
        }

        transform.Rotate(rotationStep);

	}
}
