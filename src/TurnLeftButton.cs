/*
 * Holds a left turn while pressed, and ends it on release or when the object is disabled.
 */
using UnityEngine;

public class TurnLeftButton : MonoBehaviour 
{
	void OnDisable()
	{
		PlayExeMessage.instance.EndTurnLeft();
	}
	
	public void OnPress(bool isPressed)
	{
		if (isPressed) 
		{	
			PlayExeMessage.instance.StartTurnLeft();
		}
        else 
		{
			PlayExeMessage.instance.EndTurnLeft();
		}		
	}
}
