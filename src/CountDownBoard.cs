/*
 * Plays a 3-2-1-GO countdown overlay driven by GameData.selectedLevel.CountDownTime, which Update
 * polls every frame. Each change of that value starts one step. A value of 3 shows and shakes the
 * three sprite. Values 2, 1 and 0 stretch and fade the current sprite, and iTween oncomplete
 * callbacks (TwoIn, OneIn, GoIn) then bring in the next one. GoIn chains into GoOut, HideGo and
 * FinishCountDown through iTween and timed Invoke calls, and the last step restarts the background
 * music and opens the play menu on menuController. InitCountDown runs on Start and OnEnable; it
 * resets all four sprites and cancels pending invokes so the board can be replayed.
 */
using UnityEngine;

public class CountDownBoard : MonoBehaviour
{
    public GameObject countDownOne;
    public GameObject countDownTwo;
    public GameObject countDownThree;
    public GameObject countDownGO;
    public MenuRootController menuController;
    // Use this for initialization

    int m_countDownTime = -1;
    void Start()
    {
        InitCountDown();
    }

    void OnEnable()
    {
        InitCountDown();
    }
    // Update is called once per frame
    void Update()
    {
        // With no level selected there is nothing to count, so it returns before CountDownTime is
        // read.
        if (GameData.selectedLevel == null) return;
        // Each value triggers its step only once, when it first appears. Because InitCountDown
        // sets -1, the first value read, such as 3, always counts as a change.
        if (m_countDownTime != GameData.selectedLevel.CountDownTime)
        {
            m_countDownTime = GameData.selectedLevel.CountDownTime;
            switch (m_countDownTime)
            {
                case 3:
                    // iTween.Stop() with no arguments stops all running iTweens, so leftover
                    // tweens from an earlier run cannot fight the new shake.
                    iTween.Stop();
                    countDownThree.SetActive(true);
                    iTween.ShakeScale(countDownThree, iTween.Hash("x", 4.0f, "y", 4.0f, "time", 0.2f, "ignoretimescale", true));
                    SoundManager.instance.PlayCountDown();
                    break;
                case 2:
                    // The three is stretched to x 10 and faded to alpha 0 over 0.2 s, and TwoIn
                    // runs on this object when the scale ends. The ignoretimescale flag keeps the
                    // tween moving even if timeScale is 0.
                    iTween.ScaleTo(countDownThree, iTween.Hash("x", 10.0f, "y", 1.0f, "easetype", "linear", "time", 0.2f, "oncomplete", "TwoIn", "oncompletetarget", this.gameObject, "ignoretimescale", true));
                    TweenAlpha.Begin(countDownThree, 0.2f, 0f);
                    break;
                case 1:
                    iTween.ScaleTo(countDownTwo, iTween.Hash("x", 10.0f, "y", 1.0f, "easetype", "linear", "time", 0.2f, "oncomplete", "OneIn", "oncompletetarget", this.gameObject, "ignoretimescale", true));
                    TweenAlpha.Begin(countDownTwo, 0.2f, 0f);
                    break;
                // Zero shows nothing by itself; GO only appears in GoIn, after the one sprite has
                // left.
                case 0:
                    iTween.ScaleTo(countDownOne, iTween.Hash("x", 10.0f, "y", 1.0f, "easetype", "linear", "time", 0.2f, "oncomplete", "GoIn", "oncompletetarget", this.gameObject, "ignoretimescale", true));
                    TweenAlpha.Begin(countDownOne, 0.2f, 0f);
                    break;
                // Values above 3 or below 0 are stored but start no step.
                default:
                    break;

            }
        }
    }

    public void TwoIn()
    {
        countDownThree.SetActive(false);
        countDownTwo.SetActive(true);
        iTween.ShakeScale(countDownTwo, iTween.Hash("x", 4.0f, "y", 4.0f, "time", 0.2f, "ignoretimescale", true));
        SoundManager.instance.PlayCountDown();
    }

    public void OneIn()
    {
        countDownTwo.SetActive(false);
        countDownOne.SetActive(true);
        iTween.ShakeScale(countDownOne, iTween.Hash("x", 4.0f, "y", 4.0f, "time", 0.2f, "ignoretimescale", true));
        SoundManager.instance.PlayCountDown();
    }

    public void GoIn()
    {
        countDownOne.SetActive(false);
        countDownGO.SetActive(true);
        // When the GO shake ends, GoOut is called, which begins the hold-and-leave phase.
        iTween.ShakeScale(countDownGO, iTween.Hash("x", 4.0f, "y", 4.0f, "time", 0.2f, "oncomplete", "GoOut", "oncompletetarget", this.gameObject, "ignoretimescale", true));
        SoundManager.instance.PlayCountDownGO();
    }

    public void GoOut()
    {
        // The stretch waits 1 s, and HideGo is invoked after the same 1 s, so the stretch and the
        // 0.2 s fade run together.
        iTween.ScaleTo(countDownGO, iTween.Hash("x", 10.0f, "y", 1.0f, "easetype", "linear", "delay", 1.0f, "time", 0.2f, "ignoretimescale", true));
        this.Invoke("HideGo", 1f);
    }

    public void HideGo()
    {
        TweenAlpha.Begin(countDownGO, 0.2f, 0f);
        // FinishCountDown is timed to run just as the 0.2 s fade ends.
        this.Invoke("FinishCountDown", 0.2f);
    }

    public void FinishCountDown()
    {
        SoundManager.instance.PlayGameBackGroundMusic();
        countDownGO.SetActive(false);
        // ClearMenu pops every menu except the bottom one, and ShowMenu then pushes the play
        // screen on top. The guide scene always gets PLAY; otherwise button mode picks
        // BUTTON_PLAY.
        menuController.ClearMenu();
        if (GameData.isInGuideScene)
        {
            menuController.ShowMenu(MenuType.PLAY);
        }
        else
        {
            if (GameData.isButtonMode)
            {
                menuController.ShowMenu(MenuType.BUTTON_PLAY);
            }
            else
            {
                menuController.ShowMenu(MenuType.PLAY);
            }
        }
    }

    private void InitCountDown()
    {
        // Resetting to -1 makes the next CountDownTime that is read count as a change, even if it
        // equals the last value seen.
        m_countDownTime = -1;
        countDownOne.transform.localScale = Vector3.one;
        // TweenAlpha.Begin leaves a TweenAlpha component on the sprite. Removing it keeps a
        // finished fade from holding alpha at 0 after the reset to 1 below.
        if (countDownOne.gameObject.GetComponent<TweenAlpha>() != null)
        {
            Destroy(countDownOne.gameObject.GetComponent<TweenAlpha>());
        }
        countDownOne.GetComponent<UISprite>().alpha = 1;
        countDownOne.SetActive(false);
        countDownTwo.transform.localScale = Vector3.one;
        if (countDownTwo.gameObject.GetComponent<TweenAlpha>() != null)
        {
            Destroy(countDownTwo.gameObject.GetComponent<TweenAlpha>());
        }
        countDownTwo.GetComponent<UISprite>().alpha = 1;
        countDownTwo.SetActive(false);
        countDownThree.transform.localScale = Vector3.one;
        if (countDownThree.gameObject.GetComponent<TweenAlpha>() != null)
        {
            Destroy(countDownThree.gameObject.GetComponent<TweenAlpha>());
        }
        countDownThree.GetComponent<UISprite>().alpha = 1;
        countDownThree.SetActive(false);
        countDownGO.transform.localScale = Vector3.one;
        if (countDownGO.gameObject.GetComponent<TweenAlpha>() != null)
        {
            Destroy(countDownGO.gameObject.GetComponent<TweenAlpha>());
        }
        countDownGO.GetComponent<UISprite>().alpha = 1;
        countDownGO.SetActive(false);
        // Pending calls from an earlier run are cancelled, so a reset board never later jumps to
        // HideGo or FinishCountDown.
        if (this.IsInvoking("HideGo")) this.CancelInvoke("HideGo");
        if (this.IsInvoking("FinishCountDown")) this.CancelInvoke("FinishCountDown");
    }
}
