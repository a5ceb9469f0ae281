/*
 * Holds the motor brake while the button is pressed. A press first closes any guide in the guide
 * scene, and a release ends braking. Disabling the button also ends braking, so the brake cannot
 * stay on if the button is hidden mid-press.
 */
using UnityEngine;

public class BrakeButton : MonoBehaviour {

    void OnDisable()
    {
        PlayExeMessage.instance.EndBrakeMotor();
    }

    public void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            if (GameData.isInGuideScene)
            {
                GuideExeMessage.instance.CloseGuide();
            }
            PlayExeMessage.instance.StartBrakeMotor();
        }
        else
        {
            PlayExeMessage.instance.EndBrakeMotor();
        }
    }
}
