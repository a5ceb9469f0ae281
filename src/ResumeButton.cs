/*
 * Forwards a click to the play controller's ResumeGame request.
 */
using UnityEngine;

public class ResumeButton : MonoBehaviour 
{
	public void OnClick()
	{
		PlayExeMessage.instance.ResumeGame();
	}		
}
