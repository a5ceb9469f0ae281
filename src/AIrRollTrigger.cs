/*
 * Starts an air roll on the player's motor when it crosses this trigger at a speed above 80 with
 * no ground within 2 units below, giving it this trigger's roll axis; crashed or already rolling
 * motors are ignored.
 */
using UnityEngine;

public class AIrRollTrigger : MonoBehaviour {

    public RollAxis axis;

	// Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        MotorControl control = other.transform.root.GetComponent<MotorControl>();
        if (control && control.input.isPlayer && !control.roll && !control.input.isCrash)
        {
            Ray ray = new Ray(control.transform.position, Vector3.down);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 2))
            {
                return;
            }
            if (control && control.speed > 80)
            {
                control.roll = true;
                control.rollAxis = axis;
            }
        }
    }
}
