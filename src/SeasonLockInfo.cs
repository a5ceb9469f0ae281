/*
 * Runs the lock panel of one season page. Each frame, unless an animation is playing, it shows
 * only the no-purchase tip when the previous season is still locked; otherwise it shows the other
 * tip, the purchase tip and the lock button. It also keeps the required-star label in step with
 * lockNeedStarNum. ShowUnLockAnimation hides that UI, freezes the idle light tweens, shakes the
 * lock icon for half a second and chains into AllFadeOut. AllFadeOut shrinks and fades the lock
 * pieces over one second, and then FinishAnimation ends the sequence on the UnLockSeasonButton
 * attached to lockButton.
 */
using UnityEngine;

public class SeasonLockInfo : MonoBehaviour
{
    public SeasonData seasonData;
    public GameObject noBuyTip;
    public GameObject buyTip;
    public GameObject otherTip;
    public GameObject lockButton;
    public GameObject starInfo;
    public UILabel starCountLabel;
    public GameObject lockIcon;
    public GameObject lockIconBG;
    public GameObject lockLight;
    public GameObject lockLightBG;

    /// <summary>
    /// This caches the required-star value; -1 forces the label to be written on the first update.
    /// </summary>
    private int starCount = -1;

    private void Start()
    {
        Update();
    }

    private void OnEnable()
    {
        Update();
    }

    private void Update()
    {
        if (GameData.isPlayAnimation)
            return;

        // Season 0 has no previous season, so it always takes the purchasable branch.
        if (seasonData.seasonIndex > 0 && GameData.seasonDatas[seasonData.seasonIndex - 1].isLock)
        {
            if (!noBuyTip.activeInHierarchy)
            {
                noBuyTip.SetActive(true);
            }
            if (otherTip.activeInHierarchy)
            {
                otherTip.SetActive(false);
            }
            if (buyTip.activeInHierarchy)
            {
                buyTip.SetActive(false);
            }
            if (lockButton.activeInHierarchy)
            {
                lockButton.SetActive(false);
            }
        }
        else
        {
            if (noBuyTip.activeInHierarchy)
            {
                noBuyTip.SetActive(false);
            }
            if (!otherTip.activeInHierarchy)
            {
                otherTip.SetActive(true);
            }
            if (!buyTip.activeInHierarchy)
            {
                buyTip.SetActive(true);
            }
            if (!lockButton.activeInHierarchy)
            {
                lockButton.SetActive(true);
            }
        }

        if (starCount != seasonData.lockNeedStarNum)
        {
            starCount = seasonData.lockNeedStarNum;

            starCountLabel.text = (seasonData.lockNeedStarNum + "");
        }
    }

    public void ShowUnLockAnimation()
    {
        starInfo.SetActive(false);
        noBuyTip.SetActive(false);
        otherTip.SetActive(false);
        buyTip.SetActive(false);
        lockButton.SetActive(false);

        // The looping tweens are disabled and alpha and scale are reset, so the unlock effect
        // starts from a fixed, fully visible state instead of partway through a loop.
        lockLight.GetComponent<TweenReplay>().enabled = false;
        lockLight.GetComponent<TweenAlpha>().enabled = false;
        lockLight.GetComponent<UISprite>().alpha = 1;

        lockLightBG.GetComponent<TweensReplay>().enabled = false;
        lockLightBG.GetComponent<TweenAlpha>().enabled = false;
        lockLightBG.GetComponent<TweenScale>().enabled = false;
        lockLightBG.GetComponent<UISprite>().alpha = 1;
        lockLightBG.transform.localScale = Vector3.one;

        // This stops every running iTween in the scene, not only those on this panel, before the
        // shake begins.
        iTween.Stop();

        // ignoretimescale keeps the shake running when Time.timeScale changes; when the shake
        // completes, iTween calls AllFadeOut on this object by name, so that method must keep its
        // name.
        iTween.ShakeRotation(lockIcon, iTween.Hash("z", 90f,
                                                   "time", 0.5f,
                                                   "ignoretimescale", true,
                                                   "oncompletetarget", gameObject,
                                                   "oncomplete", "AllFadeOut"));
    }

    public void AllFadeOut()
    {
        TweenAlpha.Begin(lockIcon, 1, 0);

        iTween.ScaleTo(lockLight, iTween.Hash("x", 0.01f,
                                              "y", 0.01f,
                                              "ignoretimescale", true,
                                              "time", 1f));
        TweenAlpha.Begin(lockLight, 1, 0);

        // The light background grows to three times its size while fading, while the light and
        // icon background shrink to 0.01.
        iTween.ScaleTo(lockLightBG, iTween.Hash("x", 3f,
                                                "y", 3f,
                                                "ignoretimescale", true,
                                                "time", 1f));
        TweenAlpha.Begin(lockLightBG, 1, 0);

        iTween.ScaleTo(lockIconBG, iTween.Hash("x", 0.01f,
                                               "y", 0.01f,
                                               "ignoretimescale", true,
                                               "time", 1f));
        TweenAlpha.Begin(lockIconBG, 1, 0);

        // One second matches the fade and scale durations, so the button is told only after the
        // pieces have vanished.
        Invoke("FinishAnimation", 1);
    }

    public void FinishAnimation()
    {
        lockButton.GetComponent<UnLockSeasonButton>().EndAnimation();
    }
}
