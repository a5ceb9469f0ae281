/*
 * Holds the speed boost while pressed, and pressing first closes an open guide; release or
 * disabling the object ends the boost.
 */
using UnityEngine;

public class NitrogenButton : MonoBehaviour {

	void OnDisable()
	{
		PlayExeMessage.instance.EndSpeedMotor();
	}
	
	public void OnPress(bool isPressed)
	{
		if (isPressed) 
		{
			if(GameData.isInGuideScene)
			{
				GuideExeMessage.instance.CloseGuide();
			}
			PlayExeMessage.instance.StartSpeedMotor();
		}
        else 
		{
			PlayExeMessage.instance.EndSpeedMotor();
		}		
	}
}
