using UnityEngine;

public class FixRotate : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update () 
    {
	    // Reapplied every frame, overriding any Z change made elsewhere.
	    transform.SetEulerAngleZ(0);
	}
}
