/*
 * Drives a homing projectile that waits 0.2 seconds, then turns toward Target a little more each
 * frame. Within 2 units it spawns explodeEffect, sends a CRASH event to the target's MotorInput
 * state machine if it has one, and destroys itself. FixedUpdate sets velocity along the current
 * facing, while Update steers and slowly raises Speed toward SpeedMax.
 */
using UnityEngine;

public class Missile : MonoBehaviour {

    public GameObject Target;
    public GameObject explodeEffect;

    private bool seek;

    /// <summary>
    /// Slerp fraction used for steering. FixedUpdate adds 0.003 per physics step, so the turn gets
    /// tighter over time; after 100 steps it is 0.3.
    /// </summary>
    private float t;

    public float Speed = 80.0f;
    public float SpeedMax = 200.0f;
    public float SpeedMult = 1.0f;

    void Start()
    {
        Invoke("StartSeek", 0.2f);
    }

    void StartSeek()
    {
        seek = true;
    }

    void FixedUpdate()
    {
        // Speed is multiplied by fixedDeltaTime, so with a 0.02 step a Speed of 80 gives 1.6 units
        // per second.
        rigidbody.velocity = new Vector3(transform.forward.x * Speed * Time.fixedDeltaTime, transform.forward.y * Speed * Time.fixedDeltaTime, transform.forward.z * Speed * Time.fixedDeltaTime);
        t = t + 0.003f;
    }

    void Update()
    {
        if (seek && Target)
        {
            Quaternion targetRotation = Quaternion.LookRotation(Target.transform.position - transform.transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, t);
            if (Vector3.Distance(transform.position, Target.transform.position) < 2.0f)
            {
                if (explodeEffect)
                {
                    Instantiate(explodeEffect, Target.transform.position, Target.transform.rotation);
                }
                MotorInput targetInput = Target.GetComponent<MotorInput>();
                if (targetInput)
                {
                    targetInput.fsm.processEvent(MotorFSM.Event.CRASH, null);
                }
                Destroy(gameObject);
            }
        }
        // Speed rises by SpeedMult per second and stops once it reaches SpeedMax.
        if (Speed < SpeedMax)
        {
            Speed += SpeedMult * Time.deltaTime;
        }
    }
}
