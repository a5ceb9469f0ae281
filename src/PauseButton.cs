/*
 * Forwards a click to the play controller's PauseGame request.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour 
{
    public void OnClick()
    {
        PlayExeMessage.instance.PauseGame();
    }
}
