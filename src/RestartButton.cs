/*
 * Forwards a click to the play controller's RestartGame request.
 */
using UnityEngine;

public class RestartButton : MonoBehaviour 
{
    public void OnClick()
	{
		PlayExeMessage.instance.RestartGame();		
	}		
}
