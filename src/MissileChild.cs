/*
 * Reacts to trigger contacts according to the tag. OBSTACLE colliders are pushed by an explosion
 * force and an effect is spawned. ObstacleCrash objects are removed from DistanceEnableManager,
 * destroyed, and the missile is deactivated. Anything whose root is tagged AI is pushed, sent a
 * CRASH event and also ends the missile, except in the guide scene. An OBSTACLE hit does not
 * deactivate this object, so it keeps flying.
 */
using UnityEngine;

public class MissileChild : MonoBehaviour {

    public GameObject explosionEffect;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
       
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("OBSTACLE"))
        {
            other.attachedRigidbody.AddExplosionForce(150.0f, transform.position, 20.0f, 2.0f);
            Instantiate(explosionEffect, other.transform.position, Quaternion.identity); 
        }
        else if (other.CompareTag("ObstacleCrash"))
        {
            // When the collider has a rigidbody, the rigidbody's whole object is removed;
            // otherwise only the collider's own object is removed. In both cases its
            // DistanceEnable entry is taken out of the manager before it is destroyed.
            if (other.attachedRigidbody)
            {
                DistanceEnable de = other.attachedRigidbody.GetComponent<DistanceEnable>();
                if (de)
                {
                    DistanceEnableManager.GetManager().Remove(de);
                }
                Destroy(other.attachedRigidbody.gameObject);
            }
            else
            {
                DistanceEnable de = other.GetComponent<DistanceEnable>();
                if (de)
                {
                    DistanceEnableManager.GetManager().Remove(de);
                }
                Destroy(other.gameObject);
            }
            Instantiate(explosionEffect, other.transform.position, Quaternion.identity); 
            gameObject.SetActive(false);
        }
        else if (other.transform.root.CompareTag("AI"))
        {
            // In the guide scene AI hits are ignored completely and the missile stays active.
            if (GameData.isInGuideScene)
            {
                return;
            }
            other.attachedRigidbody.AddExplosionForce(150.0f, transform.position, 20.0f, 2.0f);
            other.transform.root.GetComponent<MotorInput>().fsm.processEvent(MotorFSM.Event.CRASH, null);
            Instantiate(explosionEffect, other.transform.position, Quaternion.identity); 
            gameObject.SetActive(false);
        }
    }
}
