/*
 * Shows a lock overlay while the displayed motor's MotorData.isLock is set, and plays the unlock
 * animation. Each frame Update puts the overlay's sprites back in their rest state, except while
 * GameData.isPlayAnimation is set, so the animation's tweens can run undisturbed. The animation is
 * a chain: ShowUnLockAnimation shakes the icon, iTween calls AllFadeOut, which fades and scales
 * the parts for 0.5 s, and FinishAnimation then hides the overlay and calls
 * buyMotorButton.EndAnimation.
 */
using UnityEngine;

public class MotorLockTag : MonoBehaviour
{
    public MotorShowController showController;
    public GameObject lockGO;
    public GameObject lockIcon;
    public GameObject lockIconBG;
    public GameObject lockLightBG;
    public BuyMotorButton buyMotorButton;

    MotorData motorData;
    int showIndex = -1;
    // Use this for initialization
    void Start()
    {
        Update();
    }
    void OnEnable()
    {
        Update();
    }
    // Update is called once per frame
    void Update()
    {
        // While an animation plays, the resets below are skipped so they do not undo its tweens.
        if (GameData.isPlayAnimation) return;
        UpdateCurrentMotor();
        if (motorData.isLock)
        {
            if (!lockGO.activeInHierarchy)
                lockGO.SetActive(true);
            // This restores the alpha and scales that an earlier unlock animation changed, for
            // when a locked motor is shown again.
            if (lockIcon.GetComponent<UISprite>().alpha != 1)
                lockIcon.GetComponent<UISprite>().alpha = 1.0f;
            if (lockIcon.transform.localScale != Vector3.one)
                lockIcon.transform.localScale = Vector3.one;
            if (lockIconBG.transform.localScale != Vector3.one)
                lockIconBG.transform.localScale = Vector3.one;
            if (!lockLightBG.GetComponent<TweensReplay>().enabled)
                lockLightBG.GetComponent<TweensReplay>().enabled = true;
        }
        else
        {
            if (lockGO.activeInHierarchy)
                lockGO.SetActive(false);
        }
    }

    void UpdateCurrentMotor()
    {
        if (showIndex != showController.showIndex)
        {
            showIndex = showController.showIndex;
            motorData = showController.Motors[showIndex].GetComponent<MotorData>();
        }
    }

    public void ShowUnLockAnimation()
    {

        if (!lockGO.activeInHierarchy)
            lockGO.SetActive(true);
        
        lockIcon.GetComponent<UISprite>().alpha = 1.0f;
        lockIconBG.GetComponent<UISprite>().alpha = 1.0f;
        lockLightBG.GetComponent<UISprite>().alpha = 1.0f;
        lockLightBG.transform.localScale = Vector3.one;
        // The light's looping tweens are turned off so they do not fight the iTween scaling in
        // AllFadeOut. TweensReplay is turned back on by Update.
        lockLightBG.GetComponent<TweenAlpha>().enabled = false;
        lockLightBG.GetComponent<TweenScale>().enabled = false;
        lockLightBG.GetComponent<TweensReplay>().enabled = false;
        if (lockIcon.GetComponent<TweenAlpha>() != null)
        {
            lockIcon.GetComponent<TweenAlpha>().enabled = false;
        }
        // iTween.Stop() with no arguments stops every running iTween before the shake starts.
        iTween.Stop();
        iTween.ShakeRotation(lockIcon, iTween.Hash("z", 90f, "time", 0.5f, "ignoretimescale", true, "oncompletetarget", this.gameObject , "oncomplete", "AllFadeOut"));
    }
    public void AllFadeOut()
    {
        // An existing TweenAlpha on the icon, for example one left by TweenAlpha.Begin in an
        // earlier run, is replayed. Otherwise Begin creates one that fades to 0 over 0.5 s.
        if (lockIcon.GetComponent<TweenAlpha>() != null)
        {
            lockIcon.GetComponent<TweenAlpha>().ResetToBeginning();
            lockIcon.GetComponent<TweenAlpha>().PlayForward();
        }
        else
        {
            TweenAlpha.Begin(lockIcon, 0.5f, 0f);
        }
        iTween.ScaleTo(lockIcon, iTween.Hash("x",5.0f, "y",5.0f, "time", 0.5f, "ignoretimescale", true));
        iTween.ScaleTo(lockIconBG, iTween.Hash("x", 0.01f, "y", 0.01f, "time", 0.5f, "ignoretimescale", true));
        iTween.ScaleTo(lockLightBG, iTween.Hash("x", 0.01f, "y", 0.01f, "time", 0.5f, "ignoretimescale", true));

        // The delay matches the 0.5 s fade and scale tweens.
        this.Invoke("FinishAnimation", 0.5f);
    }

    public void FinishAnimation()
    {
        this.lockGO.SetActive(false);
        buyMotorButton.EndAnimation();
    }
}
