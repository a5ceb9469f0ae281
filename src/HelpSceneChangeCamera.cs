/*
 * Switches the motor camera to a help camera while a collider is in this trigger and back when one
 * leaves; any collider counts.
 */
using UnityEngine;

public class HelpSceneChangeCamera : MonoBehaviour 
{
    public Camera helpCamera;

    void OnTriggerEnter(Collider other)
    {
        GameStaticData.motorCamera.ChangeHelpSceneCamera(helpCamera);
    }

    void OnTriggerExit(Collider other)
    {
        GameStaticData.motorCamera.DisableHelpSceneCamera();
    }
}
