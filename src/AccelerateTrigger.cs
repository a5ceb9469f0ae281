/*
 * Forces nitro on any uncrashed motor that enters the trigger and, when it leaves, schedules the
 * input's StopForceShift for one second later.
 */
using UnityEngine;

public class AccelerateTrigger : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        MotorControl control = other.gameObject.transform.root.GetComponent<MotorControl>();
        if (control && !control.input.isCrash)
        {
            // Re-entering within that second cancels the pending call, so the boost continues
            // unbroken.
            if (control.input.IsInvoking("StopForceShift"))
            {
                control.input.CancelInvoke("StopForceShift");
            }
            control.input.forceNitro = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        MotorControl control = other.gameObject.transform.root.GetComponent<MotorControl>();
        if (control)
        {
            control.input.Invoke("StopForceShift", 1);
        }
    }
}
