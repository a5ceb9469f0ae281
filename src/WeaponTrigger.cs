/*
 * Delays the weapon's collider by 0.2 s each time its object is enabled. Awake turns the collider
 * off, OnEnable schedules EnableCollider, and OnDisable cancels the pending call and turns the
 * collider off again.
 */
using UnityEngine;

public class WeaponTrigger : MonoBehaviour
{
    public bool isLeft;
    Collider collider;
	// Use this for initialization
	void Start () {
	
	}

    void Awake()
    {
        collider = GetComponent<Collider>();
        collider.enabled = false;
    }

    void OnEnable()
    {
        Invoke("EnableCollider", 0.2f);
    }

    void EnableCollider()
    {
        collider.enabled = true;
    }

    void OnDisable()
    {
        CancelInvoke("EnableCollider");
        collider.enabled = false;
    }
}
