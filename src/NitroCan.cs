/*
 * Adds nitroVolume to the nitro of any motor entering the trigger and sends the pickup particle to
 * follow it. The can is hidden with its collider off until Reborn restores both one second later.
 */
using UnityEngine;

public class NitroCan : MonoBehaviour {

    public GameObject nitroCan;
    public FollowTrans particle;
    public float nitroVolume = 50;
	
	void OnTriggerEnter(Collider other)
    {
        MotorControl control = other.gameObject.transform.root.GetComponent<MotorControl>();
        if (control)
        {
            control.NitroPower += this.nitroVolume;
            particle.gameObject.SetActive(true);
            particle.target = control.transform;
            nitroCan.SetActive(false);
            Invoke("Reborn", 1f);
            collider.enabled = false;
        }
    }

    void Reborn()
    {
        nitroCan.SetActive(true);
        collider.enabled = true;
    }
}
