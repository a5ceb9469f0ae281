/*
 * Launches non-static, non-kinematic rigidbodies that enter this trigger. A body with MotorInput
 * gets a CRASH event on its FSM and an upward speed of 10; any other body gets 100. Both spin at
 * 10 around the up axis.
 */
using UnityEngine;

public class StartSprintCollider : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    void OnTriggerEnter(Collider other)
    {
        if (!other.gameObject.isStatic&&other.attachedRigidbody&&!other.attachedRigidbody.isKinematic)
        {
            // Searches the rigidbody's object rather than the collider's, so child colliders still
            // find MotorInput.
            MotorInput player=other.attachedRigidbody.GetComponent<MotorInput>();
            if (player)
            {
                player.fsm.processEvent(MotorFSM.Event.CRASH);
                other.attachedRigidbody.velocity = Vector3.up * 10;
                other.attachedRigidbody.angularVelocity = Vector3.up * 10;
            }
            else
            {
                other.attachedRigidbody.velocity = Vector3.up*100;
                other.attachedRigidbody.angularVelocity = Vector3.up * 10;
            }
        }
    }
    
}
