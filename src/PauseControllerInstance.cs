/*
 * Copies the inspector-assigned pause controller into GameStaticData's static field at Start.
 */
using UnityEngine;

public class PauseControllerInstance : MonoBehaviour
{
	public EleckTek.PauseController pauseController;
	// Use this for initialization
	void Start ()
    {
        GameStaticData.pauseController = pauseController;
	}
}
