/*
 * Runs a one-time tutorial step when the player's object enters this trigger, then deactivates
 * itself. It records the guide type statically, enables the help luminance effect, and for an
 * attack step slows time, starts a screen fade and moves the player to attackPos. A finish step
 * ends the race; any other step shows its guide message.
 */
using UnityEngine;

public class HelpTrigger : MonoBehaviour 
{
    public static GuideType lastType;

    public GuideType guideType;
    public Transform attackPos;
    public static bool freezeTurn;
    public Vector3 attackPosVelocity;

    void OnTriggerEnter(Collider other)
    {
        // Checks the root so a hit on any child collider of the player counts.
        if (!other.transform.root.CompareTag("Player"))
            return;

        lastType = guideType;
        GameStaticData.motorCamera.luminaceInHelp.enabled = true;

        if(guideType == GuideType.ATTACK)
        {
            
            // Halves game speed, which also slows the fade that follows since ScreenFade advances
            // on Time.deltaTime: the 0.1 second fade takes 0.2 real seconds.
            Time.timeScale = 0.5f;
            ScreenFade.screenFade.FadeOut(0.1f);
            
            GameStaticData.player.transform.position = attackPos.position;
            GameStaticData.player.transform.rotation = attackPos.rotation;
            // Velocity has no effect on kinematic bodies, so it is set only on non-kinematic ones.
            if(!other.attachedRigidbody.isKinematic)
                other.attachedRigidbody.velocity = attackPosVelocity;
        }
        if(guideType == GuideType.FINISH)
        {
            GameStaticData.raceManager.IsRaceFinished = true;
            GameStaticData.myRaceManager.FinishGame();
        }
        else
        GuideExeMessage.instance
            .ShowGuide(guideType);

        // Deactivating the object makes the trigger fire only once.
        gameObject.SetActive(false);
    }
}
