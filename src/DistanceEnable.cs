/*
 * Registers itself with the distance manager at Start and then deactivates its object, leaving
 * reactivation to the manager's camera-distance check against radius.
 */
using UnityEngine;

public class DistanceEnable : MonoBehaviour 
{
    public float radius = 110;
    public bool available = true;


	void Start () 
    {
        DistanceEnableManager.GetManager().Add(this);
        gameObject.SetActive(false);
	}
	

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireSphere(transform.position, radius);
    }
}
