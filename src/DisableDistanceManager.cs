using UnityEngine;

/// <summary>
/// Has no behavior. Its Start and Update are empty.
/// </summary>
public class DisableDistanceManager : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}
}
