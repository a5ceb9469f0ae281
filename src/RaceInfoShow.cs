/*
 * Draws the in-race HUD from GameData.selectedLevel. OnEnable resets labels and tips and runs
 * Update once; Update then refreshes time, lap, rank, reset button, nitrogen bars, speed and
 * wrong-way marker each frame, and draws nothing while GameData.isStartToPlay is false or no level
 * is selected. The cached lap, rank, player count and countdown second let it rewrite labels or
 * play sounds only when a value changes. Short tips (collected items, lap, elimination, wrong way)
 * come from public Show methods called by PlayExeMessage. Each cancels any pending hide, removes a
 * running fade, shows at full alpha and schedules a Hide method that fades the tip out over half a
 * second.
 */
using UnityEngine;

/// <summary>
/// 比赛关卡中信息显示
/// </summary>
public class RaceInfoShow : MonoBehaviour
{

    /// <summary>
    /// 速度显示
    /// </summary>
    public UILabel speedLabel;

    /// <summary>
    /// 圈数当前
    /// </summary>
    public UILabel lapLabel;

    /// <summary>
    /// 圈数总数
    /// </summary>
    public UILabel lapInfoLabel;

    /// <summary>
    /// 圈数及时间
    /// </summary>
    public UILabel timeWithLapLabel;

    /// <summary>
    /// 时间
    /// </summary>
    public UILabel onlyTimeLabel;

    /// <summary>
    /// 排名显示
    /// </summary>
    public UILabel rankLabel;

    /// <summary>
    /// 比赛人数
    /// </summary>
    public UILabel rankInfoLabel;

    /// <summary>
    /// 收集品显示
    /// </summary>
    public UILabel collectInfoLabel;

    /// <summary>
    /// 计时及计圈显示
    /// </summary>
    public GameObject lapAndTime;

    /// <summary>
    /// 计时
    /// </summary>
    public GameObject onlyTime;

    /// <summary>
    /// 重设按钮显示
    /// </summary>
    public GameObject resetButton;

    /// <summary>
    /// N2
    /// </summary>
    public UISlider nitrogenSingleSlider;

    /// <summary>
    /// N2
    /// </summary>
    public UISlider nitrogenDoubleSlider;

    /// <summary>
    /// 逆行显示
    /// </summary>
    public GameObject wrongWayTag;

    /// <summary>
    /// 倒计时
    /// </summary>
    public UILabel countDownLabel;

    /// <summary>
    /// 逆行文字提示
    /// </summary>
    public UILabel errorWayLabel;

    /// <summary>
    /// 圈数文字提示
    /// </summary>
    public UILabel lapTipLabel;

    /// <summary>
    /// 出局提示
    /// </summary>
    public GameObject eliminateTip;

    /// <summary>
    /// 出局提示第几名
    /// </summary>
    public UILabel eliminateTipCountLabel;

    /// <summary>
    /// 出局提示文字说明(淘汰/损毁出局
    /// </summary>
    public UILabel eliminateTipLabel;

    /// <summary>
    /// Start at -1 so the first comparisons with non-negative values differ and fire; OnEnable does
    /// not reset them, and InitRaceInfo writes the labels directly instead.
    /// </summary>
    private int currentLap = -1;
    private int currentRank = -1;
    private int playerCount = -1;
    private int currentCountDownTime = -1;

    void Start()
    {

    }

    void OnEnable()
    {
        InitRaceInfo();
        // Running Update once makes the HUD current on the first visible frame instead of waiting
        // for the next tick.
        Update();
    }

    void Update()
    {
        if (!GameData.isStartToPlay || GameData.selectedLevel == null)
        {
            return;
        }

        UpdateTime();

        UpdateLap();

        UpateRank();

        UpdateReset();

        UpdateNitrogen();

        UpdateSpeed();

        UpdateWrongWay();

    }

    private void InitRaceInfo()
    {
        if (!GameData.isStartToPlay || GameData.selectedLevel == null)
        {
            return;
        }

        //计时及计圈
        switch (GameData.selectedLevel.levelType)
        {
            // Lap-based types show lap plus elapsed time and Knockout shows only a timer; any
            // other level type leaves both groups as they were.
            case LevelType.Classic:
            case LevelType.Fence:
            case LevelType.Guide:
                lapAndTime.SetActive(true);
                onlyTime.SetActive(false);
                lapLabel.text = GameData.selectedLevel.CurrentLap + string.Empty;
                lapInfoLabel.text = " / " + GameData.selectedLevel.lapCount + " 圈";
                timeWithLapLabel.text = CommonUtil.GetFormatTime(GameData.selectedLevel.CurrentTime);
                break;
            case LevelType.Knockout:
                lapAndTime.SetActive(false);
                onlyTime.SetActive(true);
                onlyTimeLabel.text = CommonUtil.GetFormatTime(GameData.selectedLevel.CurrentTime);
                break;
        }

        //排名
        rankLabel.text = GameData.selectedLevel.CurrentRank + string.Empty;
        rankInfoLabel.text = " / " + GameData.selectedLevel.CurrentPlayerCount + " 排名";

        //速度
        speedLabel.text = GameData.selectedLevel.CurrentSpeed + string.Empty;

        //从非比赛界面过来，显示初始化
        collectInfoLabel.text = string.Empty;
        // The collect, countdown, wrong-way text, lap and elimination tips all start hidden; each
        // Show method turns its own tip back on.
        collectInfoLabel.gameObject.SetActive(false);

        countDownLabel.gameObject.SetActive(false);
        errorWayLabel.gameObject.SetActive(false);
        lapTipLabel.gameObject.SetActive(false);
        eliminateTip.SetActive(false);


        //氮气
        if (GameData.selectedLevel.CurrentNitrogenCount <= 100)
        {
            // Values up to 100 fill the single bar; above 100 the single bar is full and the
            // excess fills the double bar, so 200 gives both bars full. Here the bars are set
            // directly, while UpdateNitrogen eases them.
            nitrogenSingleSlider.value = GameData.selectedLevel.CurrentNitrogenCount / 100;
            nitrogenDoubleSlider.value = 0;
        }
        else
        {
            nitrogenSingleSlider.value = 1;
            nitrogenDoubleSlider.value = (GameData.selectedLevel.CurrentNitrogenCount - 100) / 100;
        }
    }

    /// <summary>
    /// 更新时间
    /// </summary>
    private void UpdateTime()
    {
        switch (GameData.selectedLevel.levelType)
        {
            case LevelType.Classic:
            case LevelType.Fence:
            case LevelType.Guide:
                timeWithLapLabel.text = CommonUtil.GetFormatTime(GameData.selectedLevel.CurrentTime);
                break;
            case LevelType.Knockout:

                //预热时间
                if (GameData.selectedLevel.isPrewarm)
                {
                    // During prewarm the timer shows the prewarm text in white, and no countdown
                    // label or sound is handled.
                    onlyTimeLabel.color = Color.white;
                    onlyTimeLabel.text = "预热";
                }
                else
                {
                    onlyTimeLabel.text = CommonUtil.GetFormatTime(GameData.selectedLevel.CurrentCountDownTime);
                    // Within the warning window the countdown shows whole seconds by truncating
                    // and adding one, so 4.3 seconds left shows 5 and 0.2 shows 1; outside it the
                    // label is hidden.
                    if (GameData.selectedLevel.CurrentCountDownTime <= GameData.baseKnockoutWarnTime)
                    {
                        if (!countDownLabel.gameObject.activeInHierarchy)
                        {
                            countDownLabel.gameObject.SetActive(true);
                        }
                        countDownLabel.text = (int)GameData.selectedLevel.CurrentCountDownTime + 1 + "秒";
                    }
                    else if (countDownLabel.gameObject.activeInHierarchy)
                    {
                        countDownLabel.gameObject.SetActive(false);
                    }

                    //数字变色
                    if (GameData.selectedLevel.CurrentRank == GameData.selectedLevel.CurrentPlayerCount)
                    {
                        // The timer and countdown turn red when the player's rank equals the
                        // player count (last place), and white otherwise.
                        onlyTimeLabel.color = Color.red;
                        countDownLabel.color = Color.red;
                    }
                    else
                    {
                        onlyTimeLabel.color = Color.white;
                        countDownLabel.color = Color.white;
                    }

                    if (GameData.selectedLevel.CurrentCountDownTime <= GameData.baseKnockoutWarnTime)
                    {
                        // Sounds play when the player is last or only two remain, once per shown
                        // second, because currentCountDownTime caches the last second handled:
                        // above 3 the tick sound, exactly 3 the final sound, 2 and 1 nothing.
                        if (GameData.selectedLevel.CurrentRank == GameData.selectedLevel.CurrentPlayerCount || GameData.selectedLevel.CurrentPlayerCount == 2)
                        {
                            if (currentCountDownTime != (int)GameData.selectedLevel.CurrentCountDownTime + 1)
                            {
                                currentCountDownTime = (int)GameData.selectedLevel.CurrentCountDownTime + 1;
                                if (currentCountDownTime > 3)
                                {
                                    SoundManager.instance.PlayCountDownElimination();
                                }
                                else if (currentCountDownTime == 3)
                                {
                                    SoundManager.instance.PlayCountDownEliminationOver();
                                }
                            }
                        }
                    }
                }

                break;
        }
    }

    public void ShowEliminateTip(int rankCount, bool isKilled)
    {
        // Cancelling the pending hide and destroying any TweenAlpha left by an earlier
        // HideEliminateTip stops a fresh tip fading out early when eliminations come close
        // together.
        if (IsInvoking("HideEliminateTip"))
        {
            CancelInvoke("HideEliminateTip");
        }

        if (!eliminateTip.activeInHierarchy)
        {
            eliminateTip.SetActive(true);
        }

        if (eliminateTipCountLabel.gameObject.GetComponent<TweenAlpha>() != null)
        {
            Destroy(eliminateTipCountLabel.gameObject.GetComponent<TweenAlpha>());
        }

        if (eliminateTipLabel.gameObject.GetComponent<TweenAlpha>() != null)
        {
            Destroy(eliminateTipLabel.gameObject.GetComponent<TweenAlpha>());
        }


        SoundManager.instance.PlayElimination();

        // rankCount is shown as a Chinese numeral by CommonUtil.GetChineseNum, and isKilled picks
        // the destroyed text over the plain eliminated text.
        eliminateTipCountLabel.text = "第" + CommonUtil.GetChineseNum(rankCount) + "名";
        eliminateTipCountLabel.alpha = 1;

        if (isKilled)
        {
            eliminateTipLabel.text = "损毁出局";
        }
        else
        {
            eliminateTipLabel.text = "淘汰";
        }
        eliminateTipLabel.alpha = 1;

        // After one second HideEliminateTip fades both labels to alpha 0 over 0.5 seconds; the tip
        // object itself stays active.
        Invoke("HideEliminateTip", 1f);
    }

    public void HideEliminateTip()
    {
        TweenAlpha.Begin(eliminateTipLabel.gameObject, 0.5f, 0);
        TweenAlpha.Begin(eliminateTipCountLabel.gameObject, 0.5f, 0);
    }

    /// <summary>
    /// 更新圈数
    /// </summary>
    private void UpdateLap()
    {
        switch (GameData.selectedLevel.levelType)
        {
            case LevelType.Classic:
            case LevelType.Fence:
            case LevelType.Guide:
                // The label and tip change only when CurrentLap differs from the cached lap, so
                // ShowLapTip fires once per lap change; Knockout levels never reach it.
                if (currentLap != GameData.selectedLevel.CurrentLap)
                {
                    currentLap = GameData.selectedLevel.CurrentLap;
                    lapLabel.text = GameData.selectedLevel.CurrentLap + string.Empty;

                    ShowLapTip();
                }
                break;
        }
    }

    private void ShowLapTip()
    {
        // lastLap counts laps after the current one, and there is no tip on lap 1 or past
        // lapCount. With lapCount 3, lap 2 gives lastLap 1 and a two-laps-remaining text, and lap
        // 3 gives lastLap 0 and the last-lap text.
        int lastLap = GameData.selectedLevel.lapCount - GameData.selectedLevel.CurrentLap;
        if (GameData.selectedLevel.CurrentLap > 1 && lastLap >= 0)
        {
            switch (lastLap)
            {
                case 0:
                    lapTipLabel.text = "最后一圈";
                    break;
                default:
                    lapTipLabel.text = "还剩" + CommonUtil.GetChineseNum(lastLap + 1) + "圈";
                    break;
            }

            // Same show pattern as the elimination tip: cancel the pending hide, drop any running
            // fade, restore alpha, hide again after one second.
            if (IsInvoking("HideLapTip"))
            {
                CancelInvoke("HideLapTip");
            }

            if (!lapTipLabel.gameObject.activeInHierarchy)
            {
                lapTipLabel.gameObject.SetActive(true);
            }

            if (lapTipLabel.gameObject.GetComponent<TweenAlpha>() != null)
            {
                Destroy(lapTipLabel.gameObject.GetComponent<TweenAlpha>());
            }

            lapTipLabel.alpha = 1;

            Invoke("HideLapTip", 1f);
        }
    }

    public void HideLapTip()
    {
        TweenAlpha.Begin(lapTipLabel.gameObject, 0.5f, 0);
    }

    /// <summary>
    /// 更新排名
    /// </summary>
    private void UpateRank()
    {
        // Rank and player count are cached separately, so each label is rewritten only when its
        // own value changes.
        if (currentRank != GameData.selectedLevel.CurrentRank)
        {
            currentRank = GameData.selectedLevel.CurrentRank;
            rankLabel.text = GameData.selectedLevel.CurrentRank + string.Empty;
        }

        if (playerCount != GameData.selectedLevel.CurrentPlayerCount)
        {
            playerCount = GameData.selectedLevel.CurrentPlayerCount;
            rankInfoLabel.text = " / " + GameData.selectedLevel.CurrentPlayerCount + " 排名";

        }
    }

    /// <summary>
    /// 更新重设按钮
    /// </summary>
    private void UpdateReset()
    {
        // The button follows isResetGame each frame; the activeInHierarchy checks skip redundant
        // SetActive calls.
        if (GameData.selectedLevel.isResetGame)
        {
            if (!resetButton.activeInHierarchy)
            {
                resetButton.SetActive(true);
            }
        }
        else if (resetButton.activeInHierarchy)
        {
            resetButton.SetActive(false);
        }
    }

    /// <summary>
    /// 更新氮气
    /// </summary>
    private void UpdateNitrogen()
    {
        if (GameData.selectedLevel.CurrentNitrogenCount <= 100)
        {
            // A Lerp factor of 0.15 moves the bar 15 percent of the remaining gap each frame, so
            // it eases toward the target; when crossing 100 the other bar snaps to 0 or 1.
            nitrogenSingleSlider.value = Mathf.Lerp(nitrogenSingleSlider.value, GameData.selectedLevel.CurrentNitrogenCount / 100, 0.15f);
            nitrogenDoubleSlider.value = 0;
        }
        else
        {
            nitrogenSingleSlider.value = 1;
            nitrogenDoubleSlider.value = Mathf.Lerp(nitrogenDoubleSlider.value, (GameData.selectedLevel.CurrentNitrogenCount - 100) / 100, 0.15f);
        }
    }

    /// <summary>
    /// 速度
    /// </summary>
    private void UpdateSpeed()
    {
        // Rewritten every frame with no cached value.
        speedLabel.text = GameData.selectedLevel.CurrentSpeed + string.Empty;
    }



    /// <summary>
    /// 更新逆向提示
    /// </summary>
    private void UpdateWrongWay()
    {
        // The marker follows isWrongWay each frame; it is separate from errorWayLabel, which
        // appears only through ShowErrorWayTip.
        if (GameData.selectedLevel.isWrongWay)
        {
            if (!wrongWayTag.activeInHierarchy)
            {
                wrongWayTag.SetActive(true);
            }
        }
        else if (wrongWayTag.activeInHierarchy)
        {
            wrongWayTag.SetActive(false);
        }
    }

    public void ShowCollectRoller()
    {
        // NGUI colour markup: [00FFFF] tints the count cyan and [-] ends the tint. The count is
        // read after PlayExeMessage has incremented it.
        collectInfoLabel.text = "桶滚 [00FFFF]x" + GameData.selectedLevel.RollerCount + "[-]";
        ShowCollectInfo();
    }

    public void ShowCollectSpiral()
    {
        collectInfoLabel.text = "水平螺旋 [00FFFF]x" + GameData.selectedLevel.SpiralCount + "[-]";
        ShowCollectInfo();
    }

    public void ShowCollectKnocked()
    {
        collectInfoLabel.text = "击倒 [00FFFF]x" + GameData.selectedLevel.KnockedCount + "[-]";
        ShowCollectInfo();
    }

    public void ShowCollectDamage()
    {
        collectInfoLabel.text = "损坏 [00FFFF]x" + GameData.selectedLevel.DamageCount + "[-]";
        ShowCollectInfo();
    }

    public void ShowCollectGetCoin()
    {
        collectInfoLabel.text = "金币 [00FFFF]x" + GameData.selectedLevel.GetCoinCount + "[-]";
        ShowCollectInfo();
    }

    public void ShowCollectInfo()
    {
        if (IsInvoking("HideCollectInfo"))
        {
            CancelInvoke("HideCollectInfo");
        }

        // Each call drops any fade and restarts the label's TweenPosition from the beginning, so
        // the slide replays even while the previous one runs; the label must carry a TweenPosition
        // component.
        if (collectInfoLabel.gameObject.GetComponent<TweenAlpha>() != null)
        {
            Destroy(collectInfoLabel.gameObject.GetComponent<TweenAlpha>());
        }

        collectInfoLabel.gameObject.SetActive(true);

        collectInfoLabel.alpha = 1;

        collectInfoLabel.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
        collectInfoLabel.gameObject.GetComponent<TweenPosition>().PlayForward();

        // The collect tip stays 1.5 seconds before fading, longer than the one-second lap,
        // elimination and wrong-way tips.
        Invoke("HideCollectInfo", 1.5f);
    }

    public void HideCollectInfo()
    {
        TweenAlpha.Begin(collectInfoLabel.gameObject, 0.5f, 0);
    }

    public void ShowErrorWayTip()
    {
        // Repeated wrong-way calls keep pushing the hide back, so the text stays at full alpha
        // until calls stop for one second.
        if (IsInvoking("HideErrorWayTip"))
        {
            CancelInvoke("HideErrorWayTip");
        }

        if (!errorWayLabel.gameObject.activeInHierarchy)
        {
            errorWayLabel.gameObject.SetActive(true);
        }

        if (errorWayLabel.gameObject.GetComponent<TweenAlpha>() != null)
        {
            Destroy(errorWayLabel.gameObject.GetComponent<TweenAlpha>());
        }

        errorWayLabel.alpha = 1;

        Invoke("HideErrorWayTip", 1f);
    }

    public void HideErrorWayTip()
    {
        TweenAlpha.Begin(errorWayLabel.gameObject, 0.5f, 0);
    }
}
