/*
 * Forwards a click to the play controller's ResetGame request.
 */
using UnityEngine;

public class ResetButton : MonoBehaviour 
{	
	public void OnClick()
	{
		PlayExeMessage.instance.ResetGame();
	}	
}
