/*
 * Forwards a click to the play controller's NextLevel request.
 */
using UnityEngine;

public class NextLevelButton : MonoBehaviour 
{
	public void OnClick()
	{
		PlayExeMessage.instance.NextLevel();
	}	
}
