/*
 * Holds a right turn while pressed, and ends it on release or when the object is disabled.
 */
using UnityEngine;

public class TurnRightButton : MonoBehaviour 
{
	void OnDisable()
	{
		PlayExeMessage.instance.EndTurnRight();
	}
	
	public void OnPress(bool isPressed)
	{
		if (isPressed) 
		{	
			PlayExeMessage.instance.StartTurnRight();
		}
        else 
		{
			PlayExeMessage.instance.EndTurnRight();
		}	
	}
}
