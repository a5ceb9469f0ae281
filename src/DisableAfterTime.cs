/*
 * Deactivates its GameObject once waitTime seconds have passed since Start.
 */
using UnityEngine;
using System.Collections;

public class DisableAfterTime : MonoBehaviour 
{

    public float waitTime;

	// Use this for initialization
	IEnumerator Start () 
    {
        // WaitForSeconds runs on scaled time, so a changed Time.timeScale stretches or shortens
        // the wait.
        yield return new WaitForSeconds(waitTime);
        gameObject.SetActive(false);	    
	}
}
