/*
 * When this shield touches an obstacle tagged ObstacleCrash, it marks the obstacle unavailable and
 * deactivates both the obstacle and itself.
 */
using UnityEngine;

public class ShieldTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	
	
	
	void OnTriggerEnter(Collider other){
		if(other.CompareTag("ObstacleCrash")){
			gameObject.SetActive(false);
			// The obstacle must carry a DistanceEnable component, or this line throws.
			other.GetComponent<DistanceEnable>().available=false;
			other.gameObject.SetActive(false);
		}
	}
}
