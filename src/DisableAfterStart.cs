using UnityEngine;

public class DisableAfterStart : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update () 
    {
	    // Checks the manager exists before reading its state. Hides this object on the first frame
	    // the race is Started.
	    if(GameStaticData.myRaceManager && GameStaticData.myRaceManager.raceState == RaceState.Started)
        {
            gameObject.SetActive(false);
        }
	}
}
