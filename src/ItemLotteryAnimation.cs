/*
 * Plays a card-flip reveal as a chain of half-second iTween steps, each naming the next method
 * through "oncomplete". It turns edge-on, swaps to the background face, finishes the turn and
 * slides toward the panel centre. Then it turns edge-on again, swaps back, turns to the front and
 * slides back to the starting x. Faces swap at 90 degrees, where the card is edge-on. The last
 * step calls AnimationFinished on ResetTagert rather than on this object.
 */
using UnityEngine;

public class ItemLotteryAnimation : MonoBehaviour
{
    public UIPanel fatherUIPanel;
    public GameObject PrizeBG;
    public GameObject Prize;
    public GameObject ResetTagert;
    /// <summary>
    /// Captured in Start and used by MoveBack to return to the start.
    /// </summary>
    float originPositonX;

    // Use this for initialization
    void Start()
    {
        originPositonX = transform.localPosition.x;
        PrizeBG.SetActive(false);
        Prize.SetActive(true);
    }

    public void StartLottery()
    {
        iTween.RotateTo(this.gameObject, iTween.Hash("y", 90f, "islocal", true, "time", 0.5f, "oncomplete", "ChangeBG"));
    }

    void ChangeBG()
    {
        PrizeBG.SetActive(true);
        Prize.SetActive(false);
        iTween.RotateTo(this.gameObject, iTween.Hash("y", 180f, "islocal", true, "time", 0.5f, "oncomplete", "MoveCenter"));
    }

    void MoveCenter()
    {
        // Example: for a panel view 800 wide, the target local x is 800 / 2 - 105 = 295.
        iTween.MoveTo(this.gameObject, iTween.Hash("x", fatherUIPanel.GetViewSize().x / 2f - 105f, "islocal", true, "time", 0.5f, "oncomplete", "ChangeBack"));
    }

    void ChangeBack()
    {
        iTween.RotateTo(this.gameObject, iTween.Hash("y", 90f, "islocal", true, "time", 0.5f, "oncomplete", "ChangeForward"));
    }

    void ChangeForward()
    {
        PrizeBG.SetActive(false);
        Prize.SetActive(true);
        iTween.RotateTo(this.gameObject, iTween.Hash("y", 0f, "islocal", true, "time", 0.5f, "oncomplete", "MoveBack"));
    }

    void MoveBack()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("x", originPositonX,
                                                   "islocal", true, "time", 0.5f,
                                                   "oncompletetarget", ResetTagert, "oncomplete", "AnimationFinished"));
    }
}
